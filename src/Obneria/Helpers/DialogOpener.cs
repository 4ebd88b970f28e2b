/*
 * Opens one configured dialog through the window manager. Zenject builds Transitions with one open
 * signal for each lock pop-up and one for the menu window, all created from the WindowManager in
 * its constructor. OpenDialog fires the signal that matches the serialized Dialogs value.
 */
using System;
using Acme.Gui;
using Common;
using Obneria.Helpers.Enums;
using Obneria.Ux;
using UnityEngine;
using Zenject;

namespace Obneria.Helpers
{
    public class DialogOpener : MonoBehaviour
    {
        [Inject] 
        private Transitions _transitions;

        [SerializeField]
        private Dialogs _dialogs;

        private OpenSignal<CodeLockController> _codelock;
        
        public void OpenDialog()
        {
            // Each value fires exactly one signal. RingLock fires Ring and BarleyBreakLock fires
            // BarleyLock, whose names differ from the enum values.
            switch (_dialogs)
            {
                case Dialogs.Codelock:
                    _transitions.Codelock.Fire();
                    break;
                case Dialogs.CodelockOther:
                    _transitions.CodelockOther.Fire();
                    break;
                case Dialogs.CompassLock:
                    _transitions.CompassLock.Fire();
                    break;
                case Dialogs.WiresLock:
                    _transitions.WiresLock.Fire();
                    break;
                case Dialogs.RingLock:
                    _transitions.Ring.Fire();
                    break;
                case Dialogs.DoorLock:
                    _transitions.DoorLock.Fire();
                    break;
                case Dialogs.Menu:
                    _transitions.Menu.Fire();
                    break;
                
                case Dialogs.BarleyBreakLock:
                    D.Log("Dialog");
                    _transitions.BarleyLock.Fire();
                    break;
                
                // Any Dialogs value not listed above throws here. A new dialog type therefore
                // needs both a signal in Transitions and a case in this switch.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Built by Zenject with the scene's WindowManager. The lock signals come from PopUp and
        /// the menu signal comes from Window.
        /// </summary>
        public class Transitions
        {
            public readonly OpenSignal<CodeLockController> Codelock;
            public readonly OpenSignal<CodeLockControllerOther> CodelockOther;
            public readonly OpenSignal<RingLockController> Ring;
            public readonly OpenSignal<DoorLockController> DoorLock;
            public readonly OpenSignal<WiresLockController> WiresLock;
            public readonly OpenSignal<CompassLockController> CompassLock;
            public readonly OpenSignal<BarleyBreakLockController> BarleyLock;
            public readonly OpenSignal<Menu> Menu;

            [Inject]
            public Transitions(WindowManager window)
            {
                Codelock = window.PopUp<CodeLockController>();
                CodelockOther = window.PopUp<CodeLockControllerOther>();
                Ring = window.PopUp<RingLockController>();
                DoorLock = window.PopUp<DoorLockController>();
                WiresLock = window.PopUp<WiresLockController>();
                CompassLock = window.PopUp<CompassLockController>();
                BarleyLock = window.PopUp<BarleyBreakLockController>();
                Menu = window.Window<Menu>();
            }
        }
    }
}
