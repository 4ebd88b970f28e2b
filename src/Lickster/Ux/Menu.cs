/*
 * Main menu manager. Building it starts the music, preloads a fullscreen ad and shows the banner,
 * so this happens each time a Menu manager is constructed. Listen maps the view's nine buttons, in
 * order, to window signals from Transitions. The rate button instead opens a store page directly.
 */
using Acme.Gui;
using Zenject;
using UnityEngine;

namespace Lickster.Ux
{
    using Acme.Advertise;
    using Common;
    using Obneria;

    public sealed class Menu : UxManager
    {
        readonly Transitions            _transitions;
        readonly Ui.Menu                _view;

        readonly AdvertiseController    _advertiseController;
        readonly MusicPlayer            _player;

        [Inject]
        public Menu(
            Transitions                 transitions,
            Ui.Menu                     view, 
            AdvertiseController         advertiseController,
            BannerController            bannerController,
            MusicPlayer                 player) : base(view)
        {
            _transitions = transitions;
            _view = view;

            _advertiseController = advertiseController;
            _player = player;

            _player.Play();
            _advertiseController.Preload(AdvertiseKind.Fullscreen);
            bannerController.Show();
        }

        public override void Listen()
        {
            // Order follows Ui.Menu.Listen: the play button opens the Name window, and the growth
            // button opens the Highscores popup.
            _view.Listen(
                () => _transitions.Name.Fire(),
                () => _transitions.Settings.Fire(),
                () => _transitions.Gift.Fire(),
                () => _transitions.GameModes.Fire(),
                () => _transitions.Trophy.Fire(),
                () => _transitions.Highscores.Fire(),
                OnRate,
                () => _transitions.Shop.Fire(),
                () => _transitions.Share.Fire());
        }

        /// <summary>
        /// Static so Ux.Settings can reuse it; the URL is built from the running application's
        /// identifier.
        /// </summary>
        public static void OnRate()
        {
            Application.OpenURL("market://details?id=" + Application.identifier);
        }

        void OnShare()
        {
        }

        /// <summary>
        /// Resolved from WindowManager by injection. Name and Shop open as windows and the rest as
        /// popups, most of them the shared CommingSoon placeholder.
        /// </summary>
        public class Transitions
        {
            public readonly OpenSignal<Name>                Name;
            public readonly OpenSignal<Settings>            Settings;
            public readonly OpenSignal<CommingSoon>         Gift;
            public readonly OpenSignal<CommingSoon>         GameModes;
            public readonly OpenSignal<CommingSoon>         Trophy;
            public readonly OpenSignal<CommingSoon>         Highscores;
            public readonly OpenSignal<CommingSoon>         RateUs;
            public readonly OpenSignal<Shop>                Shop;
            public readonly OpenSignal<CommingSoon>         Share;
            public readonly OpenSignal<CommingSoon>         CommingSoon;

            [Inject]
            public Transitions(WindowManager window)
            {
                Name = window.Window<Name>();
                Settings = window.PopUp<Settings>();
                Gift = window.PopUp<CommingSoon>();
                GameModes = window.PopUp<CommingSoon>();
                Trophy = window.PopUp<CommingSoon>();
                Highscores = window.PopUp<CommingSoon>();
                RateUs = window.PopUp<CommingSoon>();
                Shop = window.Window<Shop>();
                Share = window.PopUp<CommingSoon>();
                CommingSoon = window.PopUp<CommingSoon>();
            }
        }
    }
}
