using System;
using UnityEngine;

namespace Acme.Utils
{
    public static class UIEventListenerHelper
    {
        /// <summary>
        /// An object keeps one click listener, so a later call replaces the earlier one.
        /// </summary>
        public static void ListenClick(this GameObject target, Action action)
        {
            UIEventListener.Get(target).onClick = go => action();
        }

        /// <summary>
        /// The click hands the given value back to the action.
        /// </summary>
        public static void ListenClick<T>(this GameObject target, Action<T> action, T value)
        {
            UIEventListener.Get(target).onClick = go => action(value);
        }

        public static void UnlistenClick(this GameObject target)
        {
            var listener = target.GetComponent<UIEventListener>();
            if (listener != null)
            {
                listener.onClick = null;
            }
        }

        /// <summary>
        /// The action gets the input's new text on every change.
        /// </summary>
        public static void ListenChange(UIInput input, Action<string> action)
        {
            input.onChange = action;
        }

        public static void UnlistenChange(UIInput input)
        {
            input.onChange = null;
        }
    }
}
