// Stand-in for NGUI: the UI root (live roots, virtual screen height) and a clipping panel.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public static readonly List<UIRoot> list = new List<UIRoot>();

    [SerializeField] private int _manualHeight = 1920;

    static UIRoot()
    {
        Engine.Resetting += list.Clear;
    }

    public int activeHeight => _manualHeight;

    private void OnEnable() => list.Add(this);

    private void OnDisable() => list.Remove(this);
}

public class UIPanel : MonoBehaviour
{
    [SerializeField] private Vector4 _baseClipRegion;

    // x, y: centre; z, w: width and height.
    public Vector4 baseClipRegion { get => _baseClipRegion; set => _baseClipRegion = value; }
}
