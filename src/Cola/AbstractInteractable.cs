/*
 * Base for clickable scene objects. When enabled, it looks up its 2D collider and fires the
 * register signal with its priority, so the interact manager can test points against that collider
 * and call Interact.
 */
using Abandoned;
using UnityEngine;
using Zenject;

namespace Cola
{
    public abstract class AbstractInteractable : AbstractValue, IInteractable
    {
        [SerializeField] private int _priority;

        private Collider2D _collider;
        
        private Signals.RegisterInteractable _registerInteractable;

        private void OnEnable()
        {
            // If a 3D Collider is present, no 2D collider is taken, and Overlap then always
            // returns false.
            if (GetComponent<Collider>() == null)
            {
                _collider = GetComponent<Collider2D>();   
            }

            // OnEnable can run before injection has happened, so Inject calls it again to register
            // once the signal is available.
            if (_registerInteractable != null)
            {
                _registerInteractable.Fire(this, _priority);
            }
        }

        [Inject]
        public void Inject(Signals.RegisterInteractable registerInteractable)
        {
            _registerInteractable = registerInteractable;
            
            OnEnable();
        }

        public bool Overlap(Vector2 point)
        {
            return _collider != null && _collider.OverlapPoint(point);
        }

        public abstract void Interact();
    }
}
