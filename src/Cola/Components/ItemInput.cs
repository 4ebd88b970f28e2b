/*
 * Scene slot that takes a required thing from the stack inventory. Interacting with a matching
 * item selected removes one unit, unless the item is Infinity, and raises Count toward the needed
 * quantity. With nothing selected, a removable slot puts one unit back. Otherwise an analytics
 * event is sent. Value exposes Count as a fraction from 0 to 1.
 */
using Backpack;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace Cola.Components
{
    public class ItemInput : AbstractInteractable
    {
        [Inject]
        private readonly StackContainer _inventory;
        [Inject]
        private readonly Backpack.Signals.OnPickUp _onPickUp;
        [Inject]
        private readonly Backpack.Signals.OnUse _onUse;

        [SerializeField]
        private ThingType _item = Backpack.Item.None;
        [SerializeField]
        private int _currentCount;
        [SerializeField]
        private int _neededQuantity = 1;
        [SerializeField]
        private bool _removable;
        [SerializeField]
        private bool _locked;
        [SerializeField]
        private string _numbelLevel;
        [SerializeField]
        private string _numbelStep;
        [SerializeField]
        private string _nameStep;

        [SerializeField]
        private UnityEvent _event;

        public ThingType Required { get { return _item; } }

        public int Count
        {
            get { return _currentCount; }
            // Setting 5 with a need of 3 stores 3, and negative input stores 0.
            set { _currentCount = Mathf.Clamp(value, 0, _neededQuantity); }
        }

        public bool IsFull
        {
            get { return _currentCount == _neededQuantity; }
        }

        public int Quantity
        {
            get { return _neededQuantity; }
        }

        public override void Interact()
        {
            if (!_locked)
            {
                if (_inventory.Selected() != null && _inventory.Selected().Contains(_item))
                {
                    // A need of -1 accepts items without limit and leaves Count as it is.
                    if (Count < Quantity || Quantity == -1)
                    {
                        if (!_inventory.Selected().Thing.Infinity)
                        {
                            _inventory.Remove(_item);
                        }

                        Count = Quantity == -1 ? Count : Count + 1;
                        _onUse.Fire();
                        _event.Invoke();
                    }
                }
                else if (_removable && Count > 0 && _inventory.Selected() == null)
                {
                    if (_inventory.Put(_item))
                    {
                        Count--;
                        _onPickUp.Fire(_item, transform.position);
                    }
                }
                else
                {
                    Debug.Log("Door");
                    // The payload is built from the level field and the last entry of the action
                    // list.
                    var jsonData = "{\"Level_number\":{\"" + _numbelLevel + "\":{\"" + ActionList.Instance._listTrueAction[ActionList.Instance._listTrueAction.Count - 1] + "\":{\"open_door\": \"door_closed\"}}}}";
                    Debug.Log(jsonData);
                    AppMetrica.SendEventJson(AppMetrica.AppMetricaEvents.ErrorAction, jsonData);
                }
            }
        }

        public override double Value
        {
            // The divisor is at least 1, so a need of 0 or -1 cannot divide by zero; 2 of 4 gives
            // 0.5.
            get { return Mathf.Clamp(Count / Mathf.Max((float) Quantity, 1f), 0, 1); }
            // Setting 0.5 with a need of 4 gives Count 2, the inverse of the getter.
            set { Count = Mathf.FloorToInt((float) value * Quantity); }
        }

        public void SetLocked(bool state)
        {
            _locked = state;
        }
    }
}
