/*
 * A scene lock that links a uid and password to puzzle dialogs through quest signals, after Start
 * subscribes to them. When GetLock is broadcast, an unsolved trigger attaches itself to the puzzle
 * if its PuzzleTypes value's name equals the puzzle's class name. LockInitialization and OpenLock
 * act only when they carry this trigger's uid. Unlocking sets Solved and raises the configured
 * event, and Reset clears Solved.
 */
using Obneria.Components.Interfaces;
using Obneria.Helpers.Enums;
using Obneria.Signals;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace Obneria.Components
{
    public class LockTrigger : MonoBehaviour
    {
        [SerializeField] 
        private string _uid;

        [SerializeField]
        private PuzzleTypes _dialog;

        [SerializeField]
        private string _password;
        
        [SerializeField]
        private UnityEvent _event;

        [Inject]
        private QuestSignal.GetLock _getLock;

        [Inject]
        private QuestSignal.LockInitialization _lockInitialization;

        [Inject]
        private QuestSignal.SetPassword _setPassword;

        [Inject]
        private QuestSignal.OpenLock _openLock;

        public bool Solved { get; private set; }

        public string Uid
        {
            get { return _uid; }
        }

        public string Password
        {
            get { return _password; }
        }
        
        /// <summary>
        /// Because &amp;&amp; short-circuits, Unlock runs only on a matching password. A mismatch
        /// returns false and leaves Solved unchanged.
        /// </summary>
        public bool CheckPassword(string password)
        {
            D.Log("CheckPassword");
            return _password == password && Unlock();
        }

        /// <summary>
        /// Always returns true, and it raises the event again on every call, even when the lock is
        /// already solved.
        /// </summary>
        public bool Unlock()
        {
            D.Log("Unlocked");
            Solved = true;
            _event.Invoke();
            return Solved;
        }

        private void Start()
        {
            D.Log("StartTrigger");
            _getLock.Listen(SetLock);
            _lockInitialization.Listen(OnLockInitialization);
            _openLock.Listen(OnOpenLock);
        }

        /// <summary>
        /// A lock pad that names this uid gets its password, and opening it unlocks this trigger.
        /// </summary>
        private void OnLockInitialization(string uid)
        {
            if (uid == _uid)
            {
                _setPassword.Fire(_password);
            }
        }

        private void OnOpenLock(string uid)
        {
            if (uid == _uid)
            {
                Unlock();
            }
        }

        /// <summary>
        /// The match is by name text. A solved trigger does not attach again until Reset clears
        /// Solved.
        /// </summary>
        private void SetLock(IPuzzle puzzle)
        {
            if (Solved)
            {
                return;
            }
            
            var type = puzzle.GetType();
            D.Log(_dialog.ToString(), type.Name, _dialog.ToString() == type.Name);
            
            if (_dialog.ToString() == type.Name)
            {
                puzzle.SetLock(this);
            }
        }

        public void Reset()
        {
            Solved = false;
        }
    }
}
