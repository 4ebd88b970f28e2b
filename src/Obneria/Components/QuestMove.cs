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

        /// <summary>
        /// Drives a 0-to-1 value over _duration; each step calls MoveToPosition.
        /// </summary>
        public void Trigger()
        {
            DOVirtual.Float(0, 1, _duration, MoveToPosition);
        }

        public void MoveToPosition(float complitance)
        {
            // A new move tween is started on every update of the driving value.
            transform
                .DOMove(_targetPosition.position, _duration)
                .SetEase(_ease);
            
            // Fires the event once the driving value reaches 1.
            if (complitance >= 1)
            {
                _event.Invoke();
            }
        }

        public void RotateToAngle(float _angle)
        {
            transform
                .DORotate(new Vector3(0, 0, _angle),  _duration)
                .OnComplete(_event.Invoke);
        }
    }
}
