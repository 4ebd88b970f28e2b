using Acme.Gui;
using Obneria.Helpers;
using Zenject;

namespace Obneria.Ux
{
    /// <summary>
    /// Continue goes on to the next room: the room loads before the game window opens, as the
    /// level select does.
    /// </summary>
    public partial class LevelEnd
    {
        private OpenSignal<Game> _game;
        private RoomController _roomController;

        [Inject]
        private void InjectNext(WindowManager window, RoomController roomController)
        {
            _game = window.Window<Game>();
            _roomController = roomController;
        }

        private void OnContinue()
        {
            _roomController.GetNextLevel();
            _game.Fire();
        }
    }
}
