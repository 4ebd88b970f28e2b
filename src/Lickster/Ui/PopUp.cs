/*
 * Base for animated popups, with timing taken from the injected Settings. Show fades a dimming
 * overlay in and scales the body from zero to one. Hide detaches listeners and reverses both.
 */
using System;
using Acme.Gui;
using DG.Tweening;
using UnityEngine;
using Zenject;

namespace Lickster.Ui
{
    public abstract class PopUp : Prefab
    {
        [Serializable]
        public class Settings
        {
            public AnimationCurve               Ease;
            public float                        Duration;
        }

        [SerializeField]    Transform           _body;
        [SerializeField]    UISprite            _overlay;
        Color                                   _color;

        [Inject]            Settings            _settings;

        /// <summary>
        /// Captures the overlay's authored colour once so every Show fades back to it.
        /// </summary>
        void Awake()
        {
            _color = _overlay.color;
        }

        /// <summary>
        /// The overlay fades over three quarters of Duration and the body scales over all of it, so
        /// with a Duration of 0.4 the overlay finishes at 0.3 s. onComplete runs when scaling ends
        /// and must not be null.
        /// </summary>
        public override void Show(Action onComplete)
        {
            base.Show(null);

            _overlay.color = new Color(1, 1, 1, 0);
            _overlay.DOColor(_color, _settings.Duration * 0.75F);

            _body.localScale = new Vector3();
            _body.DOScale(1.0F, _settings.Duration)
                 .SetEase(_settings.Ease)
                 .OnComplete(() => onComplete.Invoke());            
        }

        public override void Hide(Action onComplete)
        {
            // Listeners are removed before the closing tweens so no button can fire while the
            // popup shrinks; both tweens take half of Duration.
            Unlisten();
            
            var color = _overlay.color;
            color.a = 0.0F;

            _overlay.DOColor(color, _settings.Duration * 0.5F);

            _body.DOScale(0.0F, _settings.Duration * 0.5F)
                 .SetEase(Ease.InBack)
                 .OnComplete(() => onComplete.Invoke());
        }
    }
}
