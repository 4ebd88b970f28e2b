/*
 * Runs a wires lock: the player selects a wire colour and then enables a wire, and an enable
 * counts only when its colour matches the selection. A mismatch is sent as an analytics error
 * event and changes nothing, and the fourth matching enable unlocks the lock trigger. A level
 * start resets the trigger, the wires and the count.
 */
using Acme.Gui;
using Obneria.Components;
using Obneria.Components.Interfaces;
using Obneria.Signals;
using Obneria.Ui;
using UnityEngine;
using Zenject;

namespace Obneria.Ux
{
    public class WiresLockController : UxManager, IPuzzle
    {
        LockTrigger _lock;
        readonly WiresLock _view;
        private readonly NavigationSignal.OnBack _onBack;
        private readonly QuestSignal.OpenLock _onOpen;
        private readonly QuestSignal.LevelStart _levelStart;
        private readonly QuestSignal.GetLock _getLock;
        /// <summary>
        /// Counts the matching enables since the last reset; it is compared against 4.
        /// </summary>
        int _wires;

        /// <summary>
        /// Until SelectWire runs, this holds the enum's default value.
        /// </summary>
        WiresLock.WireColor _selected;
        public WiresLockController(WiresLock view, NavigationSignal.OnBack onBack, QuestSignal.OpenLock onOpen, QuestSignal.GetLock getLock, QuestSignal.LevelStart levelStart) : base(view)
        {
            _view = view;
            _onBack = onBack;
            _onOpen = onOpen;
            _getLock = getLock;
            _levelStart = levelStart;
        }

        public override void Listen()
        {
            _getLock.Fire(this);
            _levelStart.Listen(ResetPuzzle);
            _view.Listen(EnableWire, SelectWire, _onBack.Fire);
        }
        
        public override void Unlisten()
        {
            _levelStart.Unlisten(ResetPuzzle);
            base.Unlisten();           
        }

        public void SelectWire(WiresLock.WireColor color)
        {
            _selected = color;
            _view.SelectWire(color);
            D.Log("Selected Wire", color);
        }

        public void EnableWire(WiresLock.WireColor color)
        {

            // The colour from the view must equal the last selected one; otherwise nothing is
            // enabled or counted.
            if (color != _selected)
            {
                UnityEngine.Debug.Log("passwordFalse");
                string jsonComplex =
                "{\"Level_number\":{\"" 
                + ActionList.Instance._numberlevel
                + "\":{\""
                + ActionList.Instance._listTrueAction[ActionList.Instance._listTrueAction.Count - 1]
                + "\":{\"WiresLock_input_password\": \"Error_color\"}}}}";
                                    UnityEngine.Debug.Log(jsonComplex);
                AppMetrica.SendEventJson(AppMetrica.AppMetricaEvents.ErrorAction, jsonComplex);
                
                    return;
            }
                _view.EnableWire(_selected);
                _wires++;
                // The check is for equality, not at-least, so Unlock is called on the fourth match
                // only, and further matches push the count past 4 without another call.
                if (_wires == 4)
                {
                    _lock.Unlock();
                    D.Log("4");
                }


        }

        public void ResetPuzzle()
        {
            _lock.Reset();
            _view.ResetWires();
            _wires = 0;
        }

        public void SetLock(LockTrigger trigger)
        {
            // A first trigger is stored and reset; one with a new Uid replaces it without a reset.
            if (_lock == null)
            {
                _lock = trigger;
                D.Log("Reset");
                ResetPuzzle();
            }
            else if (_lock.Uid != trigger.Uid)
            {
                _lock = trigger;
            }
        }
    }
}
