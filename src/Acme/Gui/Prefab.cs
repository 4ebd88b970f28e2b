using System;
using UnityEngine;

namespace Acme.Gui
{
    /// <summary>
    /// Base of every view: shown by activating its object, hidden by deactivating it.
    /// </summary>
    public abstract class Prefab : MonoBehaviour, IUi
    {
        /// <summary>
        /// Counts the shows, so a hide that finishes late can tell it was overtaken by a show.
        /// </summary>
        internal int Shows { get; private set; }

        public virtual void Show(Action onComplete)
        {
            Shows++;
            gameObject.SetActive(true);
            if (onComplete != null) onComplete();
        }

        public virtual void Hide(Action onComplete)
        {
            gameObject.SetActive(false);
            if (onComplete != null) onComplete();
        }

        public void Unload()
        {
            Destroy(gameObject);
        }

        public abstract void Unlisten();
    }
}
