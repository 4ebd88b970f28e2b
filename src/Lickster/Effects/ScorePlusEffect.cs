/*
 * A floating "+N" score popup on an NGUI label. Show puts it at the local origin and makes it
 * transparent, then over 0.75 seconds moves it up 200 units and fades it in along the serialized
 * curves, and deactivates the object when the fade finishes.
 */
using Cola;
using DG.Tweening;

using UnityEngine;

namespace Lickster.Effects
{
    using Common;

    public class ScorePlusEffect : MonoBehaviour
    {
        private UILabel _label;
        [SerializeField] private AnimationCurve _color;
        [SerializeField] private AnimationCurve _position;

        private int _last = -1;

        public void Show(int value)
        {
            // The label is looked up on the first Show and reused afterwards.
            if (_label == null)
            {
                _label = GetComponent<UILabel>();
            }

            // The text is rebuilt only when the number differs from the last one shown.
            if (_last != value)
            {
                _label.text = "+" + value;
                _last = value;
            }

            transform.localPosition = new Vector3();
            _label.color = new Color(1, 1, 1, 0);

            transform.DOLocalMoveY(200, 0.75f).SetEase(_position);
            _label.DOColor(new Color(1, 1, 1, 1), 0.75f).SetEase(_color).OnComplete(Deactivate);

            // The object is activated after the tweens are set up, and Deactivate hides it again
            // when the color tween completes.
            gameObject.SetActive(true);
        }

        private void Deactivate()
        {
            gameObject.SetActive(false);
        }
    }
}
