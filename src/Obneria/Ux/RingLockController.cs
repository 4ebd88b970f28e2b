/*
 * Runs a ring lock: ring rotations from the view are passed straight back to it, and when the view
 * reports a match the controller marks the view solved and unlocks the lock trigger. The
 * controller keeps no ring state and does no password check of its own. A level start resets the
 * trigger, the solved mark and the rings.
 */
using Acme.Gui;
using Obneria.Components;
using Obneria.Components.Interfaces;
using Obneria.Signals;
using UnityEngine;
using Zenject;

namespace Obneria.Ux
{
    public class RingLockController : UxManager, IPuzzle
    {
        readonly Ui.RingLock _view;
        LockTrigger _lock;

        private readonly NavigationSignal.OnBack _onBack;
        private readonly QuestSignal.LevelStart _levelStart;
        private readonly QuestSignal.GetLock _getLock;

        [Inject]
        public RingLockController(Ui.RingLock view, NavigationSignal.OnBack onBack, QuestSignal.LevelStart levelStart,
            QuestSignal.GetLock getLock) : base(view)
        {
            _view = view;
            _onBack = onBack;
            _levelStart = levelStart;
            _getLock = getLock;
        }

        public override void Listen()
        {
            _getLock.Fire(this);
            _levelStart.Listen(ResetPuzzle);
            _view.Listen(RotateRing, OnMatch, _onBack.Fire);
        }

        public override void Unlisten()
        {
            _levelStart.Unlisten(ResetPuzzle);
            base.Unlisten();
        }

        public void RotateRing(Transform ring)
        {
            _view.RotateRing(ring);
        }

        /// <summary>
        /// The view decides the match; this method only records it on the view and the trigger.
        /// </summary>
        public void OnMatch()
        {
            _view.MarkSolved(true);
            _lock.Unlock();
        }

        public void ResetPuzzle()
        {
            _lock.Reset();
            _view.MarkSolved(false);
            _view.ResetRings();
        }

        public void SetLock(LockTrigger trigger)
        {
            // A first trigger is stored and reset; one with a new Uid replaces it without a reset.
            if (_lock == null)
            {
                D.Log("Reset");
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
