/*
 * Pickup in the scene. Interacting puts one unit into the stack inventory. Only if it fits does it
 * fire the pick-up signal, run its event and set Value to 1, which hides the object. Writing Value
 * 0 shows it again, so a restored value recreates either state.
 */
using Backpack;
using UnityEngine;
using UnityEngine.Events;
using Zenject;
using Item = Backpack.Item;

namespace Cola.Components
{
    [RequireComponent(typeof(Collider2D))]
    public class ItemInstance : AbstractInteractable
    {
        [SerializeField]
        private ThingType _item;

        [SerializeField]
        private bool _locked;

        [Inject]
        private readonly StackContainer _inventory;

        [SerializeField]
        private UnityEvent _event;

        [Inject]
        private readonly Backpack.Signals.OnPickUp _onPickUp;

        private bool _pickedUp;

        public override double Value
        {
            get { return _pickedUp ? 1 : 0; }
            set
            {
                // Only exactly 1 counts as picked up and only exactly 0 shows the object; a value
                // such as 0.5 hides it while reading back 0.
                _pickedUp = value == 1;
                gameObject.SetActive(value == 0);
            }
        }

        public void SetLocked(bool state)
        {
            _locked = state;
        }

        public override void Interact()
        {
            if (_locked)
            {
                return;
            }
            if (_inventory.Put(_item, 1))
            {
                Debug.Log("Key");
                _onPickUp.Fire(_item, transform.position);
                _event.Invoke();
                Value = 1;
            }
        }
    }
}
