/*
 * A clickable quest object that runs its event while unlocked. While locked, a door button instead
 * sends an error-action event to AppMetrica, and a locked non-door button does nothing. SetLocked
 * changes the lock state at runtime.
 */
using Cola;
using Obneria.Helpers.Enums;
using UnityEngine;
using UnityEngine.Events;

namespace Obneria.Components
{
    [RequireComponent(typeof(BoxCollider2D))]
    public class QuestButton : AbstractInteractable
    {
        [SerializeField]
        private bool _locked;

        [SerializeField]
        private bool _door;

        [SerializeField]
        private UnityEvent _event;

        public override double Value { get; set; }

        public override void Interact()
        {
            if (!_locked)
            {
                Debug.Log("click");
                _event.Invoke();
            }

            else if (_door)
            {
                Debug.Log("locked");

                // The JSON nests the current level number, the last recorded correct action and a
                // closed-door marker. Reading the last list element needs at least one recorded
                // action.
                string JSONString =
                    "{\"Level_number\":{\"" + ActionList.Instance._numberlevel + "\":{\"" +
                    ActionList.Instance._listTrueAction[ActionList.Instance._listTrueAction.Count - 1] +
                    "\":{\"open_door\": \"door_closed\"}}}}";

                Debug.Log(JSONString);
                AppMetrica.SendEventJson(AppMetrica.AppMetricaEvents.ErrorAction, JSONString);
            }
        }

        public void SetLocked(bool state)
        {
            _locked = state;
        }
    }
}
