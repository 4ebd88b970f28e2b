/*
 * Extension shorthands for SetActive; the Component overload deactivates the component's whole
 * GameObject, not just the component.
 */
using UnityEngine;

namespace Helpers
{
    public static class GameObjectHelpers
    {
        public static void Activate(this GameObject gameObject)
        {
            gameObject.SetActive(true);
        }

        public static void Deactivate(this GameObject gameObject)
        {
            gameObject.SetActive(false);
        }

        public static void Deactivate(this Component component)
        {
            component.gameObject.SetActive(false);
        }
    }
}
