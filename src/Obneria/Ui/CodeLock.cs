/*
 * A keypad code lock view: digit buttons report their array index as text, SetQueue shows the
 * given code on the screen label, and Reset clears it. Unlisten removes the same handlers Listen
 * adds.
 */
using Acme.Utils;
using System;
using UnityEngine;
using Acme.Gui;
using Obneria.Ui.Codelock;

namespace Obneria.Ui
{
    public class CodeLock : CodelockBase
    {
        [SerializeField] private GameObject _back;
        [SerializeField] private GameObject _reset;
        [SerializeField] private GameObject[] _nums;
        [SerializeField] private UILabel _screen;

        /// <summary>
        /// Reset and back each take one handler; onNum gets the pressed digit.
        /// </summary>
        public override void Listen(Action<string> onNum, Action onReset, Action onBack)
        {
            UIEventListenerHelper.ListenClick(_reset, onReset);
            UIEventListenerHelper.ListenClick(_back, onBack);
            int idx = 0;
            foreach (var btn in _nums)
            {
                // The button at index 2 sends "2"; more than ten buttons would send two-digit
                // strings.
                UIEventListenerHelper.ListenClick(btn, onNum, idx.ToString());
                idx++;
            }
        }

        public override void SetQueue(string password)
        {
            _screen.text = password;
        }

        public override void Reset()
        {
            _screen.text = string.Empty;
        }

        public override void Unlisten()
        {
            UIEventListenerHelper.UnlistenClick(_reset);
            UIEventListenerHelper.UnlistenClick(_back);

            foreach (var btn in _nums)
            {
                UIEventListenerHelper.UnlistenClick(btn);
            }
        }
    }
}
