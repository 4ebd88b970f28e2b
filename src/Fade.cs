/*
 * Fades a black sprite overlay with DOTween. FadeIn goes from opaque black to clear over 1.5 s,
 * then runs the callback and deactivates the overlay. FadeOut goes from clear to black over 0.5 s,
 * runs the callback and leaves the overlay active. Start caches the renderer, so it must run
 * before either fade is called.
 */
using System;
using DG.Tweening;
using Helpers;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class Fade : MonoBehaviour
{
    private SpriteRenderer _renderer;
    
    private void Start()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _renderer.color = Color.black;
    }
    
    public void FadeIn(Action callback)
    {
        GameObjectHelpers.Activate(_renderer.gameObject);
        _renderer.color = Color.black;
        _renderer.DOColor(new Color(0f, 0f, 0f, 0f), 1.5f).SetEase(Ease.OutSine)
            .OnComplete(() =>
            {
                DeactivateFade(callback);
            });
    }
    public void FadeOut(Action callback)
    {
        GameObjectHelpers.Activate(_renderer.gameObject);
        _renderer.color = new Color(0f, 0f, 0f, 0f);
        _renderer.DOColor(Color.black, 0.5f).SetEase(Ease.InSine)
            .OnComplete(() =>
            {
                callback();
            });
    }

    /// <summary>
    /// The callback runs while the overlay is still active, and the overlay is deactivated only
    /// afterwards.
    /// </summary>
    private void DeactivateFade(Action action)
    {
        action();
        GameObjectHelpers.Deactivate(_renderer.gameObject);
    }
}
