/*
 * Invokes its UnityEvent once IncrementCounter has been called _targetEventCount times.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Widgets
{
    public class EventCounter : MonoBehaviour
    {
        [SerializeField]
        private int _targetEventCount;

        [SerializeField]
        private UnityEvent _event;
        private int _currentCount;

        private bool _resultCondition;

        public void IncrementCounter ()
        {
            _currentCount++;
            // The count is never reset, so with a target of 3 the event fires on the third call
            // and on every later one; a target of 0 or less fires on the first call.
            if (_currentCount >= _targetEventCount)
            {
                _event.Invoke();
            }
        }
    }
}
