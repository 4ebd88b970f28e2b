/*
 * Inspector-driven preview of an appear animation. Ticking the play box makes the next Update
 * reset the sprite to zero scale, no rotation and transparent white. It then runs a DOTween
 * sequence that scales the sprite to 1, rotates it to 180 degrees on z and fades it to opaque
 * white, each after its own delay. It also holds a helper that works out a grid size from a piece
 * count and a width and height.
 */
using UnityEngine;

namespace Abc
{
    using System;
    using DG.Tweening;

    public class AnimationTest : MonoBehaviour
    {
        [Serializable]
        public class AnimationParams
        {
            public float Delay = 0f;
            public float Duration = 1f;
            public AnimationCurve Ease = AnimationCurve.Linear(0, 0, 1, 1);
        }

        [SerializeField] private AnimationParams _scale;
        [SerializeField] private AnimationParams _rotation;
        [SerializeField] private AnimationParams _color;
        [SerializeField] private bool _play;
        [SerializeField] private SpriteRenderer _sprite;

        public void Update()
        {
            if (_play)
            {

                // The box is cleared straight away, so one tick plays the animation once.
                _play = false;
                
                var animation = DOTween.Sequence();
                
                _sprite.transform.localScale = new Vector3();
                _sprite.transform.localRotation = Quaternion.identity;
                _sprite.color = new Color(1, 1, 1, 0);

                // Inserting every tween at its own Delay runs all three in parallel, each with its
                // own delay, duration and curve.
                animation.Insert(_scale.Delay, _sprite.transform.DOScale(1, _scale.Duration).SetEase(_scale.Ease));
                animation.Insert(_rotation.Delay, _sprite.transform.DORotate(new Vector3(0,0,180), _rotation.Duration).SetEase(_rotation.Ease));
                animation.Insert(_color.Delay, _sprite.DOColor(Color.white, _color.Duration).SetEase(_color.Ease));
                
                animation.Play();
            }
        }

        public static Vector2 GetRowsAndCols(float pieces, float width, float height)
        {
            // ratio is the long side over the short side (at least 1), and coef is its inverse (at
            // most 1).
            var ratio = Mathf.Max(width / height, height / width);
            var coef = Mathf.Min(width / height, height / width);

            // Rows start at floor(sqrt(pieces)/ratio)*ratio and grow in steps of ratio until
            // rows*rows*coef covers pieces. For 12 pieces at 4 by 3, ratio is 4/3 and coef is
            // 0.75; rows start near 2.67, which covers about 5.33 pieces, then step to 4, which
            // covers 12, so the result is (4, 3).
            var rows = Mathf.Floor(Mathf.Sqrt(pieces) / ratio) * ratio;

            var total = rows*rows * coef;

            while (total < pieces)
            {
                rows += ratio;
                total = rows*rows * coef;
            }

            return new Vector2(rows, rows * coef);
        }
    }
}
