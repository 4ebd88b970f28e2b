/*
 * Runs a keypad lock: digits from the view are appended to a code that is compared with the lock
 * trigger's password once it reaches the password's length. A wrong full-length code is sent as an
 * analytics error event, shown as "Error" and cleared, while a code that CheckPassword accepts
 * shows "Unlocked". The trigger is requested on Listen through GetLock and stored by SetLock, and
 * every method that reads _lock needs it set first. A level start resets both the trigger and the
 * display.
 */
using Acme.Gui;
using Obneria.Components;
using Obneria.Components.Interfaces;
using Obneria.Signals;
using Obneria.Ui.Codelock;
using Zenject;

namespace Obneria.Ux
{
    public class CodeLockController : UxManager, IPuzzle
    {
        readonly CodelockBase _view;
        LockTrigger _lock;
        string _currentCode = string.Empty;

        private readonly NavigationSignal.OnBack _onBack;
        private readonly QuestSignal.GetLock _getLock;
        private readonly QuestSignal.LevelStart _levelStart;

        [Inject]
        public CodeLockController(CodelockBase view, NavigationSignal.OnBack onBack, QuestSignal.GetLock getLock, QuestSignal.LevelStart levelStart) : base(view)
        {
            _onBack = onBack;
            _getLock = getLock;
            _levelStart = levelStart;
            _view = view;
        }
        
        public override void Listen()
        {
            // The lock is requested only while none is held, so repeated Listen calls keep the
            // first trigger.
            if (_lock == null)
            {
                _getLock.Fire(this);
            }
            _levelStart.Listen(ResetPuzzle);
            _view.Listen(Act, ResetCode, _onBack.Fire);
        }
        
        public override void Unlisten()
        {
            _levelStart.Unlisten(ResetPuzzle);
            base.Unlisten();
        }
        
        public void ResetCode()
        {
            // Once solved, the clear button leaves the code and the display as they are.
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
        }
        
        public void SetLock(LockTrigger trigger)
        {
            _lock = trigger;
            ResetPuzzle();
        }

        /// <summary>
        /// This is the handler wired to the view's digit input; input after the lock is solved is
        /// dropped before it reaches AddDigit.
        /// </summary>
        public void Act(string digit)
        {
            if (_lock.Solved)
            {
                return;
            }
            AddDigit(digit);
        }

        public void AddDigit(string digit)
        {
            _currentCode += digit;

            // Example with password "472": digits 4, 7, 1 give "471", same length but different,
            // so this branch reports it and empties the code; digits 4, 7, 2 take the else branch
            // and then pass CheckPassword below.
            if (_currentCode.Length == _lock.Password.Length && _currentCode != _lock.Password)
            {
                // Builds nested JSON keyed by the level number and the last entry of
                // _listTrueAction, so that list must be non-empty here.
                string jsonComplex =
                    "{\"Level_number\":{\"" 
                    + ActionList.Instance._numberlevel
                    + "\":{\""
                    + ActionList.Instance._listTrueAction[ActionList.Instance._listTrueAction.Count - 1]
                    + "\":{\"Input_password\": \"Error\"}}}}";
                UnityEngine.Debug.Log(jsonComplex);
                AppMetrica.SendEventJson(AppMetrica.AppMetricaEvents.ErrorAction, jsonComplex);
                _view.SetQueue("Error");
                _currentCode = string.Empty;
            }
            else
            {
                _view.SetQueue(_currentCode);
            }
            
            D.Log("currentQueue", _currentCode);
            D.Log("currentPass", _lock.Password);
            
            if (!_lock.CheckPassword(_currentCode)) return;
            _view.SetQueue("Unlocked");
        }
    }
}
