/*
 * Settings popup with back and rate buttons and two toggles, one for sound and one for music.
 */
using System;
using Widgets;
using UnityEngine;

namespace Lickster.Ui
{
    public sealed class Settings : PopUp
    {
        [SerializeField]    Button          _back;
        [SerializeField]    Button          _rate;
        [SerializeField]    ToggleButton    _sound;
        [SerializeField]    ToggleButton    _music;

        public void Set(bool sound, bool music)
        {
            _sound.SetState(sound);
            _music.SetState(music);
        }

        /// <summary>
        /// Listen takes music before sound, while Set takes sound before music. Each toggle gets a
        /// Func&lt;bool&gt; rather than an Action.
        /// </summary>
        public void Listen(
            Func<bool>          onMusic,
            Func<bool>          onSound,
            Action              onRate,
            Action              onBack)
        {
            _music.Listen(onMusic);
            _sound.Listen(onSound);

            _back.Listen(onBack);
            _rate.Listen(onRate);
        }

        public override void Unlisten()
        {
            _music.Unlisten();
            _sound.Unlisten();

            _back.Unlisten();
            _rate.Unlisten();
        }
    }
}
