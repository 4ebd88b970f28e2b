/*
 * Controls the settings window: the music and sound toggles are wired to their players, and each
 * time the window is shown the toggles are set from the players' current volumes.
 */
using Acme.Gui;
using Common;
using Obneria.Ui;
using Zenject;

namespace Obneria.Ux
{
    public sealed class Options : UxManager
    {
        readonly Ui.Options _view;
        readonly Transitions _transitions;
        readonly AudioPlayer _audio;
        readonly MusicPlayer _music;

        public Options(Ui.Options view, Transitions transitions, AudioPlayer audio, MusicPlayer music) : base(view)
        {
            _view = view;
            _transitions = transitions;
            _audio = audio;
            _music = music;
        }

        public override void Listen()
        {
            _view.Listen(_music.Toggle, _audio.Toggle, _transitions.Menu.Fire);
        }

        public override void Show()
        {
            base.Show();
            // A volume above zero counts as on, so a volume of 0 shows the toggle as off; this
            // runs after base.Show.
            _view.Set(_audio.Volume > 0, _music.Volume > 0);
        }

        public class Transitions
        {
            public readonly OpenSignal<Menu> Menu;

            [Inject]
            public Transitions(WindowManager window)
            {
                Menu = window.Window<Menu>();
            }
        }
    }
}
