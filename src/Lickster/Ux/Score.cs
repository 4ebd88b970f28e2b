/*
 * Score popup manager. Show reads the score stored by the game and the saved user name, picks a
 * rank and shows the popup. Buttons are wired only once the opening animation completes.
 */
using Acme.Gui;
using Zenject;
using UnityEngine;

namespace Lickster.Ux
{
    using System;

    public sealed class Score : UxManager
    {
        readonly Transitions        _transitions;
        readonly Ui.Score           _view;

        public Score(
                Transitions         transitions,
                Ui.Score            view) : base(view)
        {
            _transitions = transitions;
            _view = view;
        }

        public override void Listen()
        {
            _view.Listen(
                _transitions.Game.Fire,
                _transitions.Menu,
                _transitions.CommingSoon.Fire);
        }

        /// <summary>
        /// Ranks for scores of 10 or more.
        /// </summary>
        static readonly string[] Ranks =
        {
            "Licker",
            "Guru",
            "Master",
            "Sensei",
            "Lickerman",
            "Lick a pro"
        };

        public override void Show()
        {
            var score = PlayerPrefs.GetInt("Score", 0);
            // Below 10 the rank is Newbie; otherwise a rank is picked at random each time, so a
            // score of 25 may show Guru once and Sensei the next.
            _view.Set(score, PlayerPrefs.GetString("userName", "Best licker"), score < 10 ? "Newbie" : Ranks[UnityEngine.Random.Range(0, Ranks.Length)]);
            _view.Show(Listen);
        }

        void OnShare()
        {
        }

        public class Transitions
        {
            /// <summary>
            /// Menu is a plain Action bound to the window manager's ToRoot rather than an open
            /// signal, so it is passed without Fire.
            /// </summary>
            public readonly Action                      Menu;
            public readonly OpenSignal<Game>            Game;
            public readonly OpenSignal<CommingSoon>     CommingSoon;

            [Inject]
            public Transitions(WindowManager window)
            {
                Menu = window.ToRoot;
                Game = window.Window<Game>();
                CommingSoon = window.PopUp<CommingSoon>();
            }
        }
    }
}
