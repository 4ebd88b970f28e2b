/*
 * Name entry screen with play and back buttons, plus a text input whose change events reach the
 * onChange callback through UIEventListenerHelper.
 */
using System;
using Acme.Gui;
using Acme.Utils;
using Obneria;
using Widgets;
using UnityEngine;

namespace Lickster.Ui
{
    public sealed class Name : Prefab
    {
        [SerializeField]    Button          _playButton;
        [SerializeField]    Button          _backButton;
        [SerializeField]    UIInput         _textField;

        public void Listen(
                Action                      onPlay, 
                Action                      onBack,
                Action<string>              onChange)
        {
            _playButton.Listen(onPlay);
            _backButton.Listen(onBack);
            UIEventListenerHelper.ListenChange(_textField, onChange);
        }

        public override void Unlisten()
        {
            _playButton.Unlisten();
            _backButton.Unlisten();
            UIEventListenerHelper.UnlistenChange(_textField);
        }

        /// <summary>
        /// Writes the input's value; Ux.Name uses it to show the stored name when the screen opens.
        /// </summary>
        public void SetName(string value)
        {
            _textField.value = value;
        }
    }
}
