/*
 * Controls the level-select window: choosing a level loads it through RoomController and opens the
 * game window, and a back action opens the menu.
 */
using Acme.Gui;
using Obneria.Helpers;
using Zenject;

namespace Obneria.Ux
{
    public class Levels : UxManager
    {
        readonly Ui.Levels _view;
        readonly Transitions _transitions;
        readonly RoomController _roomController;

        public Levels(Ui.Levels view, Transitions transitions, RoomController roomController) : base(view)
        {
            _view = view;
            _transitions = transitions;
            _roomController = roomController;
        }
        
        public override void Listen()
        {
            _view.Listen(OnSelect, _transitions.Menu.Fire);
        }

        /// <summary>
        /// The level loads before the game window opens, so Game.Listen can see the room
        /// already set by LoadLevel.
        /// </summary>
        private void OnSelect(int index)
        {
            D.Log("OnSelect", index);
            // The index is passed unchanged to LoadLevel, and no range check is made here.
            _roomController.LoadLevel(index);
            _transitions.Game.Fire();
        }

        /// <summary>
        /// Window transitions are resolved once from the WindowManager; Game here is the Ux.Game
        /// controller, not Ui.Game.
        /// </summary>
        public class Transitions
        {
            public readonly OpenSignal<Menu> Menu;
            public readonly OpenSignal<Game> Game;

            [Inject]
            public Transitions(WindowManager window)
            {
                Menu = window.Window<Menu>();
                Game = window.Window<Game>();
            }
        }
    }
    
}
