/*
 * A slider input that, when its trigger is checked, measures how far it was dragged from the local
 * position it had at Start. A long enough drag fires the success event and disables the object. A
 * short drag fires the fail event and tweens the object back to its anchor.
 */
using DG.Tweening;
using Widgets.Buttons;
using UnityEngine;
using UnityEngine.Events;

public class FallingObject : SliderInput
{
    [SerializeField]
    private float _duration;

    [SerializeField]
    private UnityEvent _failEvent;

    private bool _playing;
    
    void Start()
    {
        _anchorPosition = transform.localPosition;
    }
    
    public override void CheckTrigger()
    {
        var distance = Vector3.Distance(transform.localPosition, _anchorPosition);

        // The threshold is the constraint's diagonal length times _triggerValue. For example, a
        // 2×2 size (about 2.83) with 0.5 needs a drag of more than about 1.41 units.
        if(distance > _constrain.size.magnitude * _triggerValue)
        {
            D.Log("Succes");
            _event.Invoke();
            SetActive(false);
        }
        else
        {
            D.Log("Fail", _anchorPosition);

            // While the return tween runs, further short drags neither fire the fail event again
            // nor start a second tween. The flag clears when the tween completes.
            if (_playing)
            {
                return;
            }
            
            _playing = true;
            _failEvent.Invoke();
            transform.
                DOLocalMove(_anchorPosition, _duration).
                SetEase(Ease.InQuad).
                OnComplete(() =>
            {
                _playing = false;
            });
        }
    }
    
}
