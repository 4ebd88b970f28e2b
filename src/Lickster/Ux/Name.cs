/*
 * Name screen manager. On Listen it loads the stored user name into the field, defaulting to "Best
 * Licker", then tracks edits. Play saves the name and opens the Game window, and back opens the
 * Menu window.
 */
using Acme.Gui;
using UnityEngine;
using Zenject;

namespace Lickster.Ux
{
    public sealed class Name : UxManager
    {
        readonly Ui.Name            _view;
        readonly Transitions        _transitions;
        string                      _userName;

        public Name(
            Transitions             transitions,
            Ui.Name                 view) : base(view)
        {
            _view = view;
            _transitions = transitions;
        }

        public override void Listen()
        {
            _view.Listen(OnPlay, _transitions.Menu.Fire, OnChange);
            // If the player never edits the field, play saves this loaded value back unchanged.
            _userName = PlayerPrefs.GetString("userName", "Best Licker");
            _view.SetName(_userName);
        }

        void OnChange(string text)
        {
            _userName = text;
        }

        void OnPlay()
        {
            PlayerPrefs.SetString("userName", _userName);
            // Save flushes preferences to disk before the game starts.
            PlayerPrefs.Save();
            _transitions.Game.Fire();
        }

        public class Transitions
        {
            public readonly OpenSignal<Game>             Game;
            public readonly OpenSignal<Menu>             Menu;

            [Inject]
            public Transitions(WindowManager window)
            {
                Menu = window.Window<Menu>();
                Game = window.Window<Game>();
            }
        }
    }
}
