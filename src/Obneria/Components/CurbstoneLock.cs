/*
 * A code-lock view whose logic sits in a CurbstoneLockController, built during injection with
 * navigation and quest signals. Start then makes the controller listen and resets the puzzle. The
 * view keeps only the digit callback the controller passes to Listen, and SendNumber forwards each
 * number to it. Reset, back, Unlisten and queue display do nothing in this view.
 */
using System;
using Acme.Gui;
using Obneria.Helpers;
using Obneria.Signals;
using Obneria.Ui.Codelock;
using Obneria.Ux;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Obneria.Components
{
    public class CurbstoneLock : CodelockBase
    {
        private Action<string> _onNum;

        private CurbstoneLockController _codeLockController;

        /// <summary>
        /// Zenject runs this method injection before Start, so the controller exists when Start
        /// uses it.
        /// </summary>
        [Inject]
        public void ConstructController(NavigationSignal.OnBack onBack, QuestSignal.LevelStart levelStart,
            QuestSignal.GetLock getlock)
        {
            _codeLockController = new CurbstoneLockController(this, onBack, levelStart, getlock);
        }

        private void Start()
        {
            _codeLockController.Listen();
            _codeLockController.ResetPuzzle();
        }

        public override void Listen(Action<string> onNum, Action onReset, Action onBack) => _onNum = onNum;

        public override void Unlisten()
        {
        }

        public override void Reset() => SetQueue(string.Empty);

        public override void SetQueue(string password)
        {
        }

        /// <summary>
        /// Listen must have stored a callback before this is called.
        /// </summary>
        public void SendNumber(string number)
        {
            _onNum(number);
        }

    }
}
