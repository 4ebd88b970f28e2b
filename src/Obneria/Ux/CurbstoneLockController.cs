/*
 * Runs a keypad lock whose entered code is a sliding window as long as the password: when the
 * window is full, the oldest digit is dropped before the new one is added, so the password matches
 * wherever it ends in the digit stream. A full window that fails CheckPassword is sent as an
 * analytics error event, and a match shows "Unlocked". The level-start handler removes itself
 * after one reset and Listen subscribes it again, with _resetListened tracking which state it is
 * in.
 */
using Acme.Gui;
using Obneria.Components;
using Obneria.Components.Interfaces;
using Obneria.Signals;
using Obneria.Ui.Codelock;
using UnityEngine;
using Zenject;

namespace Obneria.Ux
{
    public class CurbstoneLockController : UxManager, IPuzzle
    {
        readonly CodelockBase _view;
        LockTrigger _lock;
        string _code;
        string _currentCode = string.Empty;
        /// <summary>
        /// True while ResetPuzzle is subscribed to level start.
        /// </summary>
        bool _resetListened;
        
        private readonly NavigationSignal.OnBack _onBack;
        private readonly QuestSignal.LevelStart _levelStart;
        private readonly QuestSignal.GetLock _getLock;

        [Inject]
        public CurbstoneLockController(CodelockBase view, NavigationSignal.OnBack onBack, QuestSignal.LevelStart levelStart, QuestSignal.GetLock getLock) : base(view)
        {
            _onBack = onBack;
            _levelStart = levelStart;
            _getLock = getLock;
            _view = view;
        }
        
        public override void Listen()
        {
            D.Log("ListenCurbstone");
            // The lock is requested only while none is held.
            if (_lock == null)
            {
                _getLock.Fire(this);
            }

            // Subscribes to level start only when this lock has not yet, to avoid double
            // subscription across repeated Listen calls; other locks listen to it too.
            if (!_resetListened)
            {
                _levelStart.Listen(ResetPuzzle);
                _resetListened = true;
            }
            _view.Listen(AddDigit, ResetCode, _onBack.Fire);
        }

        public void ResetCode()
        {
            if (_lock.Solved)
            {
                return;
            }
            _currentCode = string.Empty;
            _view.Reset();
        }
        
        public void ResetPuzzle()
        {
            _lock.Reset();
            _currentCode = string.Empty;
            _view.Reset();
            // After one reset the handler unsubscribes itself, so a later level start resets this
            // lock only if Listen has run again in between.
            if (_resetListened)
            {
                _levelStart.Unlisten(ResetPuzzle);
                _resetListened = false;
            }
        }
        
        public void SetLock(LockTrigger trigger)
        {
            // Unlike the other lock controllers, the first trigger is stored without calling
            // ResetPuzzle.
            if (_lock == null)
            {
                _lock = trigger;
            }
            else if (_lock.Uid != trigger.Uid)
            {
                _lock = trigger;
            }
        }

        public void AddDigit(string digit)
        {
            if (_lock.Solved)
            {
                return;
            }
            
            // Example with password "1234": digits 5, 1, 2, 3 fill the window as "5123", which is
            // reported; the next digit 4 drops the 5 and gives "1234", which passes.
            if (_currentCode.Length == _lock.Password.Length)
            {
                _currentCode = _currentCode.Remove(0, 1);
            }
            
            _view.SetQueue(_currentCode);
            _currentCode += digit;
            
            D.Log("currentQueue", _currentCode);
            D.Log("currentPass", _lock.Password);
            
            if (!_lock.CheckPassword(_currentCode)) {
            // Every failing full window is reported, so each wrong digit after the window fills
            // sends an event.
            if(_currentCode.Length == _lock.Password.Length) {
                    Debug.Log("passwordFalse");
                    string jsonComplex =
                    "{\"Level_number\":{\"" 
                    + ActionList.Instance._numberlevel
                    + "\":{\""
                    + ActionList.Instance._listTrueAction[ActionList.Instance._listTrueAction.Count - 1]
                    + "\":{\"Input_password\": \"Error\"}}}}";
                    Debug.Log(jsonComplex);
                    AppMetrica.SendEventJson(AppMetrica.AppMetricaEvents.ErrorAction, jsonComplex);
                }
                return;
            }

            _view.SetQueue("Unlocked");
        }
    }
}
