/*
 * Runs a pin lock: the view moves pins through MovePin and hands a queue string to CheckQueue,
 * which tests it with the lock trigger's CheckPassword. A match marks the view solved and
 * navigates back, and a failing string of full password length is sent as an analytics error
 * event. A level start restores the trigger, the solved mark and the pins.
 */
using Acme.Gui;
using Obneria.Components;
using Obneria.Components.Interfaces;
using Obneria.Signals;
using Zenject;

namespace Obneria.Ux
{
    public class DoorLockController : UxManager, IPuzzle
    {
        DoorLock _view;
        LockTrigger _lock;
        string _currentQueue = string.Empty;
        
        private readonly NavigationSignal.OnBack _onBack;
        private readonly QuestSignal.LevelStart _levelStart;
        private readonly QuestSignal.GetLock _getLock;
        
        
        public DoorLockController(DoorLock view, QuestSignal.LevelStart levelStart, QuestSignal.GetLock getLock, NavigationSignal.OnBack onBack) : base(view)
        {
            _view = view;
            _levelStart = levelStart;
            _getLock = getLock;
            _onBack = onBack;
        }
        
        public override void Listen()
        {
            _getLock.Fire(this);
            _levelStart.Listen(ResetPuzzle);
            _view.Listen(MovePin, _onBack.Fire, CheckQueue);
        }

        public override void Unlisten()
        {
            _levelStart.Unlisten(ResetPuzzle);
            base.Unlisten();
        }

        public void CheckQueue(string queue)
        {
            // Only a failing queue as long as the password is reported; shorter queues return
            // without an event.
            if (!_lock.CheckPassword(queue)) {
            if(queue.Length == _lock.Password.Length){
                    UnityEngine.Debug.Log("passwordFalse");
                    string jsonComplex =
                    "{\"Level_number\":{\"" 
                    + ActionList.Instance._numberlevel
                    + "\":{\""
                    + ActionList.Instance._listTrueAction[ActionList.Instance._listTrueAction.Count - 1]
                    + "\":{\"DoorLock_input_password\": \"Error\"}}}}";
                                        UnityEngine.Debug.Log(jsonComplex);
                    AppMetrica.SendEventJson(AppMetrica.AppMetricaEvents.ErrorAction, jsonComplex);
                }
                
                return;
            }
            _view.MarkSolved(true);
            _onBack.Fire();         
        }

        /// <summary>
        /// Pin movement is passed straight to the view, and the controller keeps no pin state.
        /// </summary>
        public void MovePin(int index)
        {
            _view.MovePin(index);
        }
        
        public void ResetPuzzle()
        {
            _lock.Reset();
            _view.MarkSolved(false);
            _view.ResetPins();
        }

        public void SetLock(LockTrigger trigger)
        {
            // A first trigger is stored and the puzzle reset; a trigger with a different Uid
            // replaces it without a reset, and one with the same Uid is ignored.
            if (_lock == null)
            {
                _lock = trigger;
                ResetPuzzle();
            }
            else if (_lock.Uid != trigger.Uid)
            {
                _lock = trigger;
            }
        }
    }

}
