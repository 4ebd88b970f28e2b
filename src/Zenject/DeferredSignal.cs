/*
 * A one-parameter signal that holds values fired while nobody listens and delivers them to the
 * next listener added. Listen replays and clears that backlog before registering the listener.
 * Fire calls a snapshot of the listeners, and LateDispose warns about leftover values or
 * listeners.
 */
using System;
using System.Collections.Generic;
using ModestTree;
using ModestTree.Util;

namespace Zenject
{
    // More info in wiki: https://github.com/modesttree/Zenject/wiki/Signals
    public abstract class DeferredSignal<TParam1> : ISignal
    {
        /// <summary>
        /// Fire calls listeners in the order they subscribed.
        /// </summary>
        readonly List<Action<TParam1>> _listeners = new List<Action<TParam1>>();
        /// <summary>
        /// Values fired with no listeners, kept in firing order; only the first listener added
        /// afterwards receives them.
        /// </summary>
        readonly List<TParam1> _awaits = new List<TParam1>();

        bool _hasDisposed = false;

        protected DeferredSignal()
        {
        }

        public void Listen(Action<TParam1> listener)
        {
            Assert.That(!_listeners.Contains(listener),
                "Tried to add method '{0}' to signal '{1}' but it has already been added",
                listener.ToDebugString(), GetType().Name);

            // The backlog is replayed before the listener is registered; with an empty backlog the
            // new listener gets nothing extra.
            CallDeffered(listener);

            _listeners.Add(listener);
        }

        private void CallDeffered(Action<TParam1> listener)
        {
            if (_awaits.Count > 0)
            {
                for (int i = 0, n = _awaits.Count; i < n; i++)
                {
                    listener(_awaits[i]);
                }

                // Cleared after the replay, so later listeners do not see these values again.
                _awaits.Clear();    
            }
        }

        public void Unlisten(Action<TParam1> listener)
        {
            bool success = _listeners.Remove(listener);

            // Removing a listener that was never added only fails the assertion; the list is left
            // unchanged.
            Assert.That(success,
                "Tried to remove method '{0}' from signal '{1}' without adding it first",
                listener.ToDebugString(), GetType().Name);
        }

        public void Fire(TParam1 p1)
        {
	        // With no listeners the value is kept for the next listener rather than dropped.
	        if (_listeners.Count == 0)
	        {
		        _awaits.Add(p1);
		        return;
	        }

			// Clone the listeners in case the handler unsubscribes more than one listener
			// during this method
			foreach (var listener in _listeners.ToArray())
			{
				listener(p1);
			}
        }

       void ILateDisposable.LateDispose()
        {
            // Disposal is expected once; a second call fails the assertion.
            Assert.That(!_hasDisposed, "Tried to dispose signal '{0}' twice", GetType().Name);

            _hasDisposed = true;

            // Leftover values mean no listener was added after they were fired.
            Assert.Warn(_awaits.IsEmpty(), () => "NO listners added at all");
            Assert.Warn(_listeners.IsEmpty(),
                () => "Found {0} methods still added to signal '{1}'.  Methods: {2}".Fmt(
                _listeners.Count, GetType().Name, "Undefined"));
        }

        public int NumHandlers
        {
            get
            {
                return _listeners.Count;
            }
        }

        public bool HasHandler
        {
            get
            {
                return _listeners.Count > 0;
            }
        }
    }
}
