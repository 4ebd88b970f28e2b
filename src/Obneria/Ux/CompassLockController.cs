/*
 * Runs a compass lock where the player moves a ball between neighbouring compass points, and each
 * move appends that point's character to the entered code. The code is a sliding window as long as
 * the password, so the last moves are checked after every move. Input is closed while the ball
 * animates and reopened by the view through SetReady, which also fires the back navigation once
 * the lock is solved. A full-length window that fails CheckPassword is sent as an analytics error
 * event.
 */
using Obneria.Components;
using Obneria.Components.Interfaces;
using Obneria.Signals;
using Obneria.Ui;
using Zenject;
using Acme.Gui;


using UnityEngine;

namespace Obneria.Ux
{
    public class CompassLockController : UxManager, IPuzzle
    {
        readonly CompassLock _view;
        LockTrigger _lock;
        CompassPoint _currentPoint;
        string _currentCode = string.Empty;
        /// <summary>
        /// False while a ball move is running; OnPoint ignores clicks until SetReady sets it back
        /// to true.
        /// </summary>
        bool _ready = true;
        
        private readonly NavigationSignal.OnBack _onBack;
        private readonly QuestSignal.LevelStart _levelStart;
        private readonly QuestSignal.GetLock _getLock;

        public CompassLockController(CompassLock view, NavigationSignal.OnBack onBack, QuestSignal.LevelStart levelStart, QuestSignal.GetLock getLock) : base(view)
        {
            _view = view;
            _onBack = onBack;
            _levelStart = levelStart;
            _getLock = getLock;
        }
        
        public override void Listen()
        {
            // Unlike the keypad controller, the lock is requested on every Listen, and SetLock
            // decides whether to keep the current one.
            _getLock.Fire(this);
            _levelStart.Listen(ResetPuzzle);
            _view.Listen(OnPoint, _onBack.Fire, SetReady);
        }
        
        public override void Unlisten()
        {
            _levelStart.Unlisten(ResetPuzzle);
            // A move still running ends unheard once the view is unlistened, so input opens here.
            _ready = true;
            base.Unlisten();
        }

        public void OnPoint(CompassPoint point)
        {
            // Before the first reset, the ball is taken to sit at the view's start point.
            if (_currentPoint == null)
            {
                _currentPoint = _view.StartPoint;
            }
            // A move is accepted only to a neighbour of the current point, one at a time, and
            // never after solving.
            if (_lock.Solved || !_currentPoint.IsNeighbour(point) || !_ready)
            {
                return;
            }
            _ready = false;

            
            AddDirection(point);
            _view.MoveBall(point.transform.localPosition, 0.5f);
            _currentPoint = point;

            if (!_lock.CheckPassword(_currentCode))
            {
              // Once the window is full, every failing move is reported, not only the first one.
              if(_currentCode.Length == _lock.Password.Length) {
                    Debug.Log("passwordFalse");
                    string jsonComplex =
                    "{\"Level_number\":{\"" 
                    + ActionList.Instance._numberlevel
                    + "\":{\""
                    + ActionList.Instance._listTrueAction[ActionList.Instance._listTrueAction.Count - 1]
                    + "\":{\"Compass_input_password\": \"Error\"}}}}";
                    Debug.Log(jsonComplex);
                    AppMetrica.SendEventJson(AppMetrica.AppMetricaEvents.ErrorAction, jsonComplex);
                }
                
                return;
            }
            
        }
        
        public void AddDirection(CompassPoint point)
        {
            var charDirection = point.Character;
            
            if (_lock.Solved) return;
            // Example with password "NESW": after N, E, S, W, a fifth move N drops the leading N
            // and gives "ESWN".
            if (_currentCode.Length >= _lock.Password.Length)
            {
                _currentCode = _currentCode.Remove(0, 1);
            }
            _currentCode += charDirection;
        }
        
        public void SetReady()
        {
            if (_lock.Solved)
            {
                _onBack.Fire();
            }

            _ready = true;
        }

        public void ResetPuzzle()
        {
            _lock.Reset();
            _currentCode = string.Empty;
            _currentPoint = _view.StartPoint;
            _view.ResetBall();
        }
        
        public void SetLock(LockTrigger trigger)
        {
            // A first trigger is stored and the puzzle reset; a trigger with another Uid replaces
            // it without a reset, and one with the same Uid leaves the current trigger in place.
            if(_lock == null)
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
