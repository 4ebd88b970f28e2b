// Stand-in for NGUI: click listeners (a host click calls onClick) and adding prefab children.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        var listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    public override string DescribeForScreen() => onClick != null ? "[button]" : null;
}

public static class NGUITools
{
    // Clones the prefab under the parent, keeping the prefab's local transform, on the parent's layer.
    public static GameObject AddChild(this GameObject parent, GameObject prefab)
    {
        var go = Object.Instantiate(prefab, parent.transform, false);
        go.layer = parent.layer;
        return go;
    }
}
