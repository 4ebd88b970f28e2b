/*
 * Shop popup whose play and back controls are plain GameObjects. Clicks on them, and change events
 * of the text input, are attached and removed through UIEventListenerHelper.
 */
using System;
using Acme.Gui;
using Acme.Utils;
using UnityEngine;

namespace Lickster.Ui
{
    public sealed class Shop : PopUp
    {
        [SerializeField]    GameObject      _playButton;
        [SerializeField]    GameObject      _backButton;
        [SerializeField]    UIInput         _textField;

        public void Listen(
            Action                          onPlay, 
            Action                          onBack,
            Action<string>                  onChange)
        {
            UIEventListenerHelper.ListenClick(_playButton, onPlay);
            UIEventListenerHelper.ListenClick(_backButton, onBack);
            UIEventListenerHelper.ListenChange(_textField, onChange);
        }

        public override void Unlisten() {
            UIEventListenerHelper.UnlistenClick(_playButton);
            UIEventListenerHelper.UnlistenClick(_backButton);
            UIEventListenerHelper.UnlistenChange(_textField);
        }
    }
}
