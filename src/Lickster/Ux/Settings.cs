/*
 * Settings popup manager: Listen wires the toggles to the music and audio players, the rate button
 * to Menu.OnRate and the back button to the back signal.
 */
using Acme.Gui;
using Common;

namespace Lickster.Ux
{
    public sealed class Settings : UxManager
    {
        readonly Ui.Settings                _view;
        readonly NavigationSignal.OnBack    _onBack;

        readonly AudioPlayer                _audio;
        readonly MusicPlayer                _music;

        public Settings(
            Ui.Settings                     view,
            NavigationSignal.OnBack         onBack,
            AudioPlayer                     audio,
            MusicPlayer                     music) : base(view)
        {
            _view = view;
            _onBack = onBack;

            _audio = audio;
            _music = music;
        }

        public override void Listen()
        {
            _view.Listen(
                    _music.Toggle,
                    _audio.Toggle,
                    Menu.OnRate,
                    _onBack.Fire);
        }

        public override void Show()
        {
            base.Show();
            // Runs after base.Show. Each toggle shows on when its volume is above zero, so a
            // volume of 0 shows off.
            _view.Set(_audio.Volume > 0, _music.Volume > 0);
        }
    }
}
