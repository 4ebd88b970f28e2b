/*
 * Controls the pause window: on Listen it preloads a fullscreen ad, hides banners and wires the
 * music and sound toggles, a resume button that reopens the game window, and a menu button. The
 * toggles are synced from the player volumes each time the window is shown.
 */
using Acme.Advertise;
using Acme.Gui;
using Common;
using Obneria.Helpers;
using Obneria.Ui;
using Zenject;

namespace Obneria.Ux
{
    public class Pause : UxManager
    {
        readonly Ui.Pause _view;
        readonly Transitions _transitions;
        readonly AudioPlayer _audio;
        readonly MusicPlayer _music;
        readonly BannerController _banners;
        readonly RoomController _roomController;

        private readonly PaidAdvertise _advertiseController;

        public Pause(Ui.Pause view, Transitions transitions, AudioPlayer audio, MusicPlayer music,
            BannerController banners, RoomController roomController, PaidAdvertise advertiseController) : base(view)
        {
            _view = view;
            _transitions = transitions;
            _audio = audio;
            _music = music;
            _banners = banners;
            _roomController = roomController;
            _advertiseController = advertiseController;
        }

        public override void Listen()
        {
            _advertiseController.Preload(AdvertiseKind.Fullscreen);
            _banners.Hide();
            // Resume reopens the Game window through its transition rather than through the back
            // signal.
            _view.Listen(
                _music.Toggle,
                _audio.Toggle,
                _transitions.Game.Fire,
                GoToMenu
            );
        }

        public override void Show()
        {
            base.Show();
            // Same rule as Options: a volume above zero shows the toggle as on.
            _view.Set(_audio.Volume > 0, _music.Volume > 0);
        }

        public void GoToMenu()
        {
            // The room is reset before the menu opens; Game.Listen loads a level only when
            // CurrentRoom is null.
            _roomController.ResetRoom();
            _transitions.Menu.Fire();
        }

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
