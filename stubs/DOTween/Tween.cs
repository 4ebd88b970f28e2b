// Replacement of DOTween: tweens, sequences and eases, stepped on the stand-in engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    /// <summary>
    /// Only these eases exist here; DOTween's Ease has many more, such as OutBack, InOutQuad,
    /// Elastic and Bounce.
    /// </summary>
    public enum Ease { Unset, Linear, InSine, OutSine, InQuad, OutQuad, InBack }

    public abstract class Tween
    {
        private static readonly List<Tween> _running = new List<Tween>();

        internal readonly object Target;
        internal float Duration;
        internal float Elapsed;
        internal Ease EaseType = Ease.Unset;
        internal AnimationCurve Curve;
        internal TweenCallback Completed;
        internal bool Killed;
        private bool _started;
        private bool _finished;

        static Tween()
        {
            Engine.LateFrame += StepAll;
            Engine.Resetting += _running.Clear;
        }

        protected Tween(object target, float duration)
        {
            Target = target;
            Duration = Math.Max(0f, duration);
            _running.Add(this);
        }

        internal bool Done => _finished || Killed;

        protected virtual bool Finished => Elapsed >= Duration;

        protected virtual void Begin() { }

        protected abstract void Update();

        internal virtual bool Kill(object target)
        {
            if (Done || Target != target) return false;
            Killed = true;
            return true;
        }

        internal static int KillAll(object target)
        {
            int count = 0;
            foreach (var tween in _running)
                if (tween.Kill(target)) count++;
            return count;
        }

        internal static void Detach(Tween tween) => _running.Remove(tween);

        private static void StepAll()
        {
            float dt = Time.deltaTime;
            foreach (var tween in _running.ToArray())
                if (!tween.Done) Engine.Catch(() => tween.Advance(dt));
            _running.RemoveAll(t => t.Done);
        }

        // Moves the tween dt seconds on: reads its start on the first step, sets the target along the
        // ease, and calls OnComplete once when the end is reached. A gone target stops it.
        internal void Advance(float dt)
        {
            if (Done) return;
            if (Target is UnityEngine.Object obj && obj == null)
            {
                Killed = true;
                return;
            }
            try
            {
                if (!_started)
                {
                    _started = true;
                    Begin();
                }
                Elapsed = Math.Min(Elapsed + dt, Duration);
                Update();
                _finished = Finished;
            }
            catch
            {
                Killed = true;
                throw;
            }
            if (_finished && Completed != null) Completed();
        }

        internal float Eased(float t)
        {
            if (Curve != null && Curve.keys.Length > 0) return Curve.Evaluate(t);
            if (t >= 1f) return 1f;
            const float s = 1.70158f;
            switch (Curve != null ? Ease.Linear : EaseType)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InQuad: return t * t;
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                default: return -t * (t - 2f); // OutQuad, also the default ease (Unset)
            }
        }
    }

    public sealed class Tweener : Tween
    {
        private readonly Action _begin;
        private readonly Action<float> _apply;

        internal Tweener(object target, float duration, Action begin, Action<float> apply) : base(target, duration)
        {
            _begin = begin;
            _apply = apply;
        }

        protected override void Begin() => _begin?.Invoke();

        protected override void Update() => _apply(Eased(Elapsed >= Duration ? 1f : Elapsed / Duration));
    }

    /// <summary>
    /// Only Insert is offered here; DOTween's Sequence also has Append, Join, Prepend and inserted
    /// callbacks.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> _items = new List<KeyValuePair<float, Tween>>();

        internal Sequence() : base(null, 0f) { }

        protected override bool Finished => _items.TrueForAll(i => i.Value.Done);

        // Inserted tweens run on the sequence's clock, starting at their offset.
        public Sequence Insert(float atPosition, Tween tween)
        {
            Detach(tween);
            _items.Add(new KeyValuePair<float, Tween>(atPosition, tween));
            Duration = Math.Max(Duration, atPosition + tween.Duration);
            return this;
        }

        /// <summary>
        /// The sequence's own ease is never read, so SetEase on a sequence has no effect here;
        /// DOTween applies it to the sequence's whole timeline.
        /// </summary>
        protected override void Update()
        {
            foreach (var item in _items)
            {
                var tween = item.Value;
                if (!tween.Done && Elapsed >= item.Key)
                    Engine.Catch(() => tween.Advance(Elapsed - item.Key - tween.Elapsed));
            }
        }

        internal override bool Kill(object target)
        {
            bool any = base.Kill(target);
            foreach (var item in _items)
                any |= item.Value.Kill(target);
            return any;
        }
    }
}
