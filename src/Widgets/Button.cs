/*
 * Base for clickable widgets. Listen stores a callback and hands BeforeClick to
 * UIEventListenerHelper for this object. BeforeClick plays the injected press sound when both the
 * player and the clip are present, then calls the subclass's Click. The subclass calls OnComplete
 * when its click is finished, which runs the stored callback.
 */
using System;
using Acme.Utils;
using UnityEngine;
using Zenject;

namespace Widgets
{
    public abstract class Button : MonoBehaviour
    {
        [Inject] protected Settings Parametres;

        [Serializable]
        public class Settings
        {
            public AudioClip SoundOnPressed;
        }
        
        /// <summary>
        /// Holds one callback; each Listen call replaces it, and Unlisten leaves it in place.
        /// </summary>
        private Action _callback;

        [Inject] private Common.AudioPlayer _audioSource;
        
        protected abstract void Click();

        public void Listen(Action action)
        {
            _callback = action;
      
            UIEventListenerHelper.ListenClick(gameObject, BeforeClick);
        }

        public void Unlisten()
        {
            UIEventListenerHelper.UnlistenClick(gameObject);
        }

        private void BeforeClick()
        {
            if (_audioSource != null && Parametres.SoundOnPressed != null)
            {
                _audioSource.Play(Parametres.SoundOnPressed);
            }
            
            Click();
        }

        /// <summary>
        /// PushButton calls this at once and RoundButton when its tween ends; nothing runs if
        /// Listen was never called.
        /// </summary>
        protected virtual void OnComplete()
        {
            if (_callback != null)
            {
                _callback();      
            }
        }
    }
}
