/*
 * Transitions resolves the Game and Menu window signals from WindowManager by injection, and
 * Listen hands their Fire methods to the view as the play and back callbacks.
 */
using Acme.Gui;
using UnityEngine;
using Zenject;

namespace Lickster.Ux
{
    /// <summary>
    /// Shop screen: play starts a round and back returns to the menu; the field's text is not kept.
    /// </summary>
    public sealed class Shop : UxManager
    {
        readonly Transitions                            _transitions;
        readonly Ui.Shop                                _view;

        public Shop(
                Transitions                             transitions,
                Ui.Shop                                 view) : base(view)
        {
            _transitions = transitions;
            _view = view;
        }

        public override void Listen()
        {
            _view.Listen(_transitions.Game.Fire, _transitions.Menu.Fire, text => { });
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
