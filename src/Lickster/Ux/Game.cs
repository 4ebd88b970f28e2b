/*
 * Runs a round each frame. Listen hooks Tick to the view's update, builds the play-mode controller
 * on first use and shows it. Tick advances gesture input and then the controller. Once the
 * controller reports completion, Tick stores the score under the Score preference key and opens
 * the Score popup, which reads that key back.
 */
using System;
using Acme.Advertise;
using Acme.Gui;
using Common;
using DG.Tweening;
using PDollarGestureRecognizer;
using UnityEngine;
using Zenject;
using Object = UnityEngine.Object;

namespace Lickster.Ux
{
    public sealed class Game : UxManager
    {
        PlayModeController                  _playModeController;
        readonly GestureHandler             _gestureHandler;
        readonly Transitions                _transitions;
        readonly Ui.Game                    _view;

        readonly AdvertiseController        _advertiseController;

        public Game(
            Transitions                     transitions,
            Ui.Game                         view,
            AdvertiseController             advertiseController) : base(view)
        {
            _transitions = transitions;
            _view = view;
            _advertiseController = advertiseController;

            _gestureHandler = new GestureHandler();
        }

        public override void Listen()
        {
            _view.Listen(Tick);

            // Created once and reused, so later rounds keep the same controller; the PlayModeView
            // must sit on the Game view's object.
            if (_playModeController == null)
                _playModeController = new PlayModeController(
                    _view.GetComponent<PlayModeView>(), 
                    _gestureHandler, 
                    _advertiseController); 

            _playModeController.Show();
        }

        public void Tick()
        {
            // The gesture handler ticks first; the controller was given the same handler, so it
            // reads this frame's input.
            _gestureHandler.Tick();
            _playModeController.Tick();

            if (_playModeController.IsComplete)
            {
                PlayerPrefs.SetInt("Score", _playModeController.Score);
                _transitions.Score.Fire();
            }
        }

        public override void Unlisten()
        {
            D.Log("Unlisten Game");
            base.Unlisten();
        }

        public class Transitions
        {
            public readonly OpenSignal<Score>    Score;

            [Inject]
            public Transitions(WindowManager window)
            {
                Score = window.PopUp<Score>();
            }
        }
    }
}
