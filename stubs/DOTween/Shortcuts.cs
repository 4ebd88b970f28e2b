// Replacement of DOTween: the entry points and shortcut extensions the project calls.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence() => new Sequence();
    }

    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            return new Tweener(null, duration, null, p => onVirtualUpdate(Lerp.F(from, to, p)));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.EaseType = ease;
            tween.Curve = null;
            return tween;
        }

        public static T SetEase<T>(this T tween, AnimationCurve curve) where T : Tween
        {
            tween.Curve = curve;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.Completed = action;
            return tween;
        }

        // A tween plays from its creation; Play keeps it playing.
        public static T Play<T>(this T tween) where T : Tween => tween;
    }

    /// <summary>
    /// Kill here has no complete flag; DOTween's Kill(complete) can instead jump the tween to its
    /// end and call OnComplete.
    /// </summary>
    public static class TweenExtensions
    {
        // Stops the tween where it is, without completing it.
        public static void Kill(this Tween tween) => tween.Killed = true;
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            var from = Vector3.zero;
            var to = new Vector3(endValue, endValue, endValue);
            return new Tweener(target, duration, () => from = target.localScale, p => target.localScale = Lerp.V(from, to, p));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            var from = Vector3.zero;
            return new Tweener(target, duration, () => from = target.position, p => target.position = Lerp.V(from, endValue, p));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            var from = Vector3.zero;
            return new Tweener(target, duration, () => from = target.localPosition, p => target.localPosition = Lerp.V(from, endValue, p, snapping));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.localPosition.x, p =>
            {
                var v = target.localPosition;
                target.localPosition = new Vector3(Lerp.F(from, endValue, p), v.y, v.z);
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.localPosition.y, p =>
            {
                var v = target.localPosition;
                target.localPosition = new Vector3(v.x, Lerp.F(from, endValue, p), v.z);
            });
        }

        // Turns each euler axis the short way from the start angle to the end angle.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            // DOTween's DORotate also takes a RotateMode, which defaults to the shortest route;
            // this one has no mode argument and turns each euler axis by at most 180 degrees.
            var from = Vector3.zero;
            var delta = Vector3.zero;
            return new Tweener(target, duration, () =>
            {
                from = target.eulerAngles;
                delta = new Vector3(Lerp.Angle(from.x, endValue.x), Lerp.Angle(from.y, endValue.y), Lerp.Angle(from.z, endValue.z));
            }, p => target.eulerAngles = p == 1f ? endValue : from + delta * p);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            var from = Color.white;
            return new Tweener(target, duration, () => from = target.color, p => target.color = Lerp.C(from, endValue, p));
        }

        public static Tweener DOColor(this UIWidget target, Color endValue, float duration)
        {
            var from = Color.white;
            return new Tweener(target, duration, () => from = target.color, p => target.color = Lerp.C(from, endValue, p));
        }

        public static Tweener DOAlpha(this UIWidget target, float endValue, float duration)
        {
            float from = 1f;
            return new Tweener(target, duration, () => from = target.alpha, p => target.alpha = Lerp.F(from, endValue, p));
        }

        // Stops the target's tweens where they are, without completing them.
        public static int DOKill(this Component target) => Tween.KillAll(target);
    }

    internal static class Lerp
    {
        public static float F(float a, float b, float p) => p == 1f ? b : a + (b - a) * p;

        public static Vector3 V(Vector3 a, Vector3 b, float p, bool snapping = false)
        {
            var v = new Vector3(F(a.x, b.x, p), F(a.y, b.y, p), F(a.z, b.z, p));
            return snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
        }

        public static Color C(Color a, Color b, float p) => new Color(F(a.r, b.r, p), F(a.g, b.g, p), F(a.b, b.b, p), F(a.a, b.a, p));

        public static float Angle(float from, float to)
        {
            float d = (to - from) % 360f;
            return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
        }
    }
}
