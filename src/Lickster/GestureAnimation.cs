/*
 * Plays a one-shot feedback animation on two sprites. Play first snaps both sprites to zero scale
 * and transparent white and turns the gesture sprite to the given angle. It then runs five tweens
 * side by side from time zero: the gesture grows and fades in, while the effect grows, spins to
 * 180 degrees and fades in. When the longest tween ends, the sequence deactivates the object, so
 * it stays hidden until the next Play.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace Lickster
{
    public class GestureAnimation : MonoBehaviour
    {
        /// <summary>
        /// Inspector-tuned timing for one tween: Duration is in seconds, and Ease is an animation
        /// curve that is linear from 0 to 1 by default.
        /// </summary>
        [Serializable]
        public class AnimationParams
        {
            public float                    Delay;
            public float                    Duration = 1.0F;
            public AnimationCurve           Ease = AnimationCurve.Linear(0, 0, 1, 1);
        }

        [SerializeField]    UISprite        _gesture;
        [SerializeField]    UISprite        _effect;

        [SerializeField]        AnimationParams _scale;
        [SerializeField]        AnimationParams _scaleEffect;
        [SerializeField]        AnimationParams _rotation;
        /// <summary>
        /// Shared by the fade-in of both sprites.
        /// </summary>
        [SerializeField]        AnimationParams _color;

        public void Play(float angle)
        {
            Reset(angle);
            var sequence = DOTween.Sequence();

            // Every tween is inserted at time 0, so they overlap; for example, a 0.3 s scale and a
            // 0.5 s rotation give a 0.5 s sequence.
            sequence.Insert(0.0F, _gesture.transform.DOScale(1, _scale.Duration).SetEase(_scale.Ease));
            sequence.Insert(0.0F, _gesture.DOColor(Color.white, _color.Duration).SetEase(_color.Ease));

            sequence.Insert(0.0F, _effect.transform.DOScale(1, _scaleEffect.Duration).SetEase(_scaleEffect.Ease));
            sequence.Insert(0.0F, _effect.transform.DORotate(new Vector3(0, 0, 180.0F), _rotation.Duration).SetEase(_rotation.Ease));
            sequence.Insert(0.0F, _effect.DOColor(Color.white, _color.Duration).SetEase(_color.Ease));

            sequence.OnComplete(Deactivate);
            sequence.Play();
        }

        void Reset(float angle)
        {
            // Activated before the tweens start so the sprites are visible while they play.
            gameObject.SetActive(true);

            _gesture.transform.localScale = new Vector3();
            _gesture.transform.eulerAngles = new Vector3(0, 0, angle);
            _gesture.color = new Color(1, 1, 1, 0);

            _effect.transform.localScale = new Vector3();
            _effect.transform.localRotation = Quaternion.identity;
            _effect.color = new Color(1, 1, 1, 0);
        }

        void Deactivate()
        {
            gameObject.SetActive(false);
        }
    }
}
