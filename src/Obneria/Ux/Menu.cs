/*
 * Controls the main menu: on construction it assigns the player to an advertising group once and
 * starts the music, and on Listen it hides banners and wires the play, level-select and settings
 * buttons to their windows.
 */
using Acme.Advertise;
using Acme.Gui;
using Obneria.Ui;
using Zenject;
using Common;

namespace Obneria.Ux
{
    public sealed class Menu : UxManager
    {
        readonly Transitions _transitions;
        readonly Ui.Menu _view;
        private readonly BannerController _banners;
        
        [Inject]
        public Menu(Transitions transitions, Ui.Menu view, BannerController banners, MusicPlayer player) : base(view)
        {
            _transitions = transitions;
            _view = view;
            _banners = banners;
            ChangeGroupUser();
            player.Play();
        }

        private void ChangeGroupUser()
        {
            // The group is chosen only when no "group" key is saved, so each install is assigned
            // and reported once, and later runs only log the stored value.
            if (!UnityEngine.PlayerPrefs.HasKey("group"))
            {
                // Range with int arguments excludes the upper bound, giving 1 to 99: values 1 to
                // 29 (29 of 99) go to group 1, and 30 to 99 (70 of 99) go to group 2.
                int number = UnityEngine.Random.Range(1, 100);
                if (number < 30)
                {
                    UnityEngine.PlayerPrefs.SetInt("group", 1);
                    AppMetrica.SendEventJson(AppMetrica.AppMetricaEvents.GroupAdv, "{\"User Group\" : 1}");
                }
                else
                {
                    UnityEngine.PlayerPrefs.SetInt("group", 2);
                    AppMetrica.SendEventJson(AppMetrica.AppMetricaEvents.GroupAdv, "{\"User Group\" : 2}");
                }
            }

            D.Log("Group Adv=" + UnityEngine.PlayerPrefs.GetInt("group"));
        }

        public override void Listen()
        {
            _banners.Hide();
            _view.Listen(
                _transitions.Game.Fire, 
                _transitions.Levels.Fire,
                _transitions.Settings.Fire
                );
        }

        public class Transitions
        {
            public readonly OpenSignal<Game> Game;
            public readonly OpenSignal<Options> Settings;
            public readonly OpenSignal<Levels> Levels;
            
            [Inject]
            public Transitions(WindowManager window)
            {
                Game = window.Window<Game>();
                // The settings button opens the Options window.
                Settings = window.Window<Options>();
                Levels = window.Window<Levels>();
            }
        }
    }
}
