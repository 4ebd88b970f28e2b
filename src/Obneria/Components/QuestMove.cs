using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace Obneria.Components
{
    public class QuestMove : MonoBehaviour
    {
        [SerializeField]
        private Transform _targetPosition;
        
        [SerializeField]
        private float _duration;

        [SerializeField]
        private Ease _ease;
        
        [SerializeField]
        private UnityEvent _event;

        private Vector3 _startPosition;

        /// <summary>
        /// Drives a 0-to-1 value over _duration with _ease; each step calls MoveToPosition.
        /// </summary>
        public void Trigger()
        {
            _startPosition = transform.position;
            DOVirtual.Float(0, 1, _duration, MoveToPosition).SetEase(_ease);
        }

        public void MoveToPosition(float progress)
        {
            // Each update of the driving value places the object that far along from its start.
            transform.position = _startPosition + (_targetPosition.position - _startPosition) * progress;
            
            // Fires the event once the driving value reaches 1.
            if (progress >= 1)
            {
                _event.Invoke();
            }
        }

        public void RotateToAngle(float angle)
        {
            transform
                .DORotate(new Vector3(0, 0, angle),  _duration)
                .OnComplete(_event.Invoke);
        }
    }
}
