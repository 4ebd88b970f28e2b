/*
 * The serialized UIRoot and button settings and the injected WindowsPrefabs feed the bindings.
 * PrefabsFactory clones each window prefab under that UIRoot, and WindowManager drives the screens
 * through the shared NavigationStackNoRoot and the declared OnBack signal. EnterTo builds the
 * CodePoint for Menu as soon as the container starts.
 */
using Acme.Gui;
using Common;
using Lickster.Settings;
using Lickster.Ux;
using UnityEngine;
using Zenject;

namespace Lickster
{
    /// <summary>
    /// Scene installer of the game: signals, helpers, views and screens, then the entry to the menu.
    /// </summary>
    public class LicksterInstaller : WindowsInstaller
    {
        /// <summary>
        /// Its prefabs are read in InstallViews, so it has to be injected before InstallBindings
        /// runs.
        /// </summary>
        [Inject] private WindowsPrefabs _windows;

        [SerializeField] private UIRoot                     _interface;
        [SerializeField] private Widgets.Button.Settings    _buttonSettings;

        /// <summary>
        /// The order matters: signals and helpers are bound before the views and screens that
        /// inject them, and the entry point is bound last.
        /// </summary>
        public override void InstallBindings()
        {
            InstallSignals();
            InstallHelpers();
            InstallViews();
            InstallUx();
            EnterTo<Menu>();
        }

        private void InstallSignals()
        {
            Container.BindInterfacesAndSelfTo<SignalManager>()
                .AsSingle();
            // WindowManager listens to OnBack in its constructor, so the signal must be declared
            // in this container.
            Container.DeclareSignal<NavigationSignal.OnBack>();
        }

        private void InstallHelpers()
        {
            // Both players are looked up among the scene's existing components rather than
            // created.
            Container.Bind<AudioPlayer>()
                .FromComponentInHierarchy()
                .AsSingle();

            Container.Bind<MusicPlayer>()
                .FromComponentInHierarchy()
                .AsSingle();

            Container.Bind<UIRoot>()
                .FromInstance(_interface)
                .AsSingle();

            Container.BindInstance(_buttonSettings);

            Container.BindInterfacesAndSelfTo<PrefabsFactory>()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<NavigationStackNoRoot>()
                .AsSingle();

            // Binding its interfaces also binds IDisposable, so the container calls Dispose and
            // removes the Back listener.
            Container.BindInterfacesAndSelfTo<WindowManager>()
                .AsSingle();
        }

        private void InstallViews()
        {
            // Each view becomes one shared instance, cloned on first request and left inactive
            // until its screen shows it.
            BindWindow(_windows.Menu);
            BindWindow(_windows.Name);
            BindWindow(_windows.Game);
            BindWindow(_windows.Score);
            BindWindow(_windows.CommingSoon);
            BindWindow(_windows.Settings);
            BindWindow(_windows.Shop);
        }

        private void InstallUx()
        {
            // Of the screens bound here, only Settings and CommingSoon have no Transitions
            // companion.
            Container.BindInterfacesAndSelfTo<Menu.Transitions>()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<Menu>()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<Name.Transitions>()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<Name>()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<Game.Transitions>()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<Game>()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<Score.Transitions>()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<Score>()
                .AsSingle();

            // Qualified because Settings alone would also name the Lickster.Settings namespace.
            Container.BindInterfacesAndSelfTo<Ux.Settings>()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<CommingSoon>()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<Shop.Transitions>()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<Shop>()
                .AsSingle();
        }
    }
}
