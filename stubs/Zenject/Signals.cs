// Replacement of Zenject: Zenject 5 signals and the lifecycle interfaces.
using System;
using System.Collections.Generic;
using ModestTree;
using ModestTree.Util;

namespace Zenject
{
    public interface ILateDisposable { void LateDispose(); }

    public interface ISignal : ILateDisposable { }

    public interface IInitializable { void Initialize(); }

    public interface ITickable { void Tick(); }

    public interface IFactory<T> { T Create(); }

    /// <summary>
    /// Empty in this stub. Zenject 5's SignalManager tracks signal handlers, and the signals here
    /// never use it.
    /// </summary>
    public class SignalManager { }

    public abstract class SignalBase<TAction> : ISignal where TAction : Delegate
    {
        readonly List<TAction> _listeners = new List<TAction>();

        public int NumListeners => _listeners.Count;

        public int NumHandlers => _listeners.Count;

        public void Listen(TAction listener)
        {
            Assert.That(!_listeners.Contains(listener), "Tried to add method '{0}' to signal '{1}' but it has already been added",
                listener.ToDebugString(), GetType().Name);
            _listeners.Add(listener);
        }

        public void Unlisten(TAction listener)
        {
            Assert.That(_listeners.Remove(listener), "Tried to remove method '{0}' from signal '{1}' without adding it first",
                listener.ToDebugString(), GetType().Name);
        }

        // A copy, so listeners may unlisten while the signal fires.
        protected TAction[] Listeners => _listeners.ToArray();

        void ILateDisposable.LateDispose() => _listeners.Clear();
    }

    public abstract class Signal<TDerived> : SignalBase<Action>
    {
        public void Fire()
        {
            foreach (var listener in Listeners) listener();
        }
    }

    public abstract class Signal<TParam1, TDerived> : SignalBase<Action<TParam1>>
    {
        public void Fire(TParam1 p1)
        {
            foreach (var listener in Listeners) listener(p1);
        }
    }

    public abstract class Signal<TParam1, TParam2, TDerived> : SignalBase<Action<TParam1, TParam2>>
    {
        public void Fire(TParam1 p1, TParam2 p2)
        {
            foreach (var listener in Listeners) listener(p1, p2);
        }
    }

    public abstract class Signal<TParam1, TParam2, TParam3, TDerived> : SignalBase<Action<TParam1, TParam2, TParam3>>
    {
        public void Fire(TParam1 p1, TParam2 p2, TParam3 p3)
        {
            foreach (var listener in Listeners) listener(p1, p2, p3);
        }
    }
}
