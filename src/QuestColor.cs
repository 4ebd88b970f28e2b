/*
 * Tweens a sprite's colour from its start colour to _endColor along a curve and then fires an
 * event. Optionally it tweens back along a second curve and fires a second event. Start reads the
 * renderer and replaces the serialized start colour with the renderer's current colour, then plays
 * at once if _playAtStart is set.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(SpriteRenderer))]
public class QuestColor : MonoBehaviour
{
    [SerializeField]
    private Color _startColor;
    
    [SerializeField]
    private Color _endColor;

    [SerializeField]
    private AnimationCurve _curve;
    
    [SerializeField]
    private AnimationCurve _curveBackwards;

    [SerializeField]
    private float _duration;
    
    [SerializeField]
    private bool _playAtStart;
    
    [SerializeField]
    private bool _loopBackwards;
    
    [SerializeField]
    private UnityEvent _event;

    [SerializeField]
    private UnityEvent _eventBackwards;
    
    private SpriteRenderer _renderer;
    
    void Start()
    {
        Initialize();
        if (!_playAtStart)
        {
            return;
        }
        
        Trigger();
    }

    private void Initialize()
    {
        _renderer = GetComponent<SpriteRenderer>();
        // The inspector value is overwritten, so every play begins from, and every loop-back
        // returns to, the sprite's own colour at Start.
        _startColor = _renderer.color;
    }
    
    /// <summary>
    /// Snaps to the start colour first, so a call during a tween restarts from the start. Start
    /// must have run so the renderer is cached.
    /// </summary>
    public void Trigger()
    {
        _renderer.color = _startColor;
        _renderer.DOColor(_endColor, _duration)
            .SetEase(_curve)
            .OnComplete(AtColorEnd);
    }

    public void AtColorEnd()
    {
        _event.Invoke();
        // The backward tween plays once and does not start the forward tween again.
        if (_loopBackwards)
        {
            _renderer.DOColor(_startColor, _duration)
                .SetEase(_curveBackwards)
                .OnComplete(_eventBackwards.Invoke);
        }
    }
}
