/*
 * Sets up the scene's Zenject container. It declares the quest and navigation signals, binds
 * shared services and scene components, and registers every window view from the injected Windows
 * set. It then binds each screen and lock controller together with its Transitions helper.
 * InstallBindings runs these steps in order and ends with EnterTo<Menu>(). The Windows instance
 * comes from ObneriaSettings, while RoomController and the UIRoot are assigned in the inspector.
 */
using Acme.Advertise;
using Acme.Gui;
using Backpack;
using Cola;
using Common;
using UnityEngine;
using Zenject;
using Obneria.Gameplay;
using Obneria.Helpers;
using Obneria.Settings;
using Obneria.Signals;
using Obneria.Ui.Codelock;
using Obneria.Ux;
using Hundred;
using Color = UnityEngine.Color;

namespace Obneria.Installers
{

    public class ObneriaInstaller : WindowsInstaller
    {
        /// <summary>
        /// Comes from the Windows instance that ObneriaSettings binds.
        /// </summary>
        [Inject] private Windows _windows;

        [SerializeField] private RoomController _roomController;
        [SerializeField] private UIRoot         _interface;

        public override void InstallBindings()
        {
            InstallSignals();
            InstallHelpers();
            InstallViews();
            InstallUx();
            // EnterTo is called after every binding is in place.
            EnterTo<Menu>();
        }

        private void InstallSignals()
        {
            // BindInterfacesAndSelfTo registers the type under itself and every interface it
            // implements; AsSingle shares one instance.
            Container.BindInterfacesAndSelfTo<SignalManager>()
                .AsSingle();
                // Each signal fired elsewhere must be declared here, e.g. RoomController fires
                // LevelStart and LevelEnd.
                Container.DeclareSignal<NavigationSignal.OnBack>();
                Container.DeclareSignal<QuestSignal.OpenLock>();
                Container.DeclareSignal<QuestSignal.SetPassword>();
                Container.DeclareSignal<QuestSignal.LockInitialization>();
                Container.DeclareSignal<QuestSignal.LevelEnd>();
                Container.DeclareSignal<QuestSignal.LevelStart>();
                Container.DeclareSignal<QuestSignal.GetLock>();
        }
        
        private void InstallHelpers()
        {
            // RoomFactory needs the GameRoom bound in InstallUx as the parent for new rooms.
            Container.BindInterfacesAndSelfTo<RoomFactory>()
                .AsSingle();

            // FromComponentInHierarchy looks up a component already placed in the scene rather
            // than creating one.
            Container.Bind<AudioPlayer>()
                .FromComponentInHierarchy()
                .AsSingle();

            Container.Bind<MusicPlayer>()
                .FromComponentInHierarchy()
                .AsSingle();
            
            // The inspector-assigned root is reused as the single UIRoot.
            Container.Bind<UIRoot>()
                .FromInstance(_interface)
                .AsSingle();
            
            Container.BindInterfacesAndSelfTo<PrefabsFactory>()
                .AsSingle();
            
            Container.BindInterfacesAndSelfTo<NavigationStackNoRoot>()
                .AsSingle();

            // WindowManager is what RoomController.Transitions asks for the Menu open signal.
            Container.BindInterfacesAndSelfTo<WindowManager>()
                .AsSingle();
            
            Container.BindInterfacesAndSelfTo<InteractManager>()
                .AsSingle();
            
            Container.BindInterfacesAndSelfTo<InputHelper>()
                .AsSingle();
            
            Container.BindInterfacesAndSelfTo<InputController>()
                .AsSingle();

            // Bound by concrete type only, with no interfaces.
            Container.Bind<Acme.Localization.Controllers.LocalizationManager>().AsSingle();
        }

        private void InstallViews()
        {
            // These thirteen views are all the fields of Windows.
            BindWindow(_windows.Menu);
            BindWindow(_windows.Game);
            BindWindow(_windows.Pause);
            BindWindow(_windows.Levels);
            BindWindow(_windows.LevelEnd);
            BindWindow(_windows.Options);
           
            BindWindow(_windows.CodelockView);
            BindWindow(_windows.RingLock);
            BindWindow(_windows.DoorLock);
            BindWindow(_windows.WiresLock);
            BindWindow(_windows.CompassLock);
            BindWindow(_windows.BarleyBreakLock);
            BindWindow(_windows.Tips);
        }

        private void InstallUx()
        {
            // Each screen is bound next to its nested Transitions class.
            Container.BindInterfacesAndSelfTo<Menu.Transitions>()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<Menu>()
                .AsSingle();

            // The scene's GameRoom, which RoomFactory uses as the parent of new rooms.
            Container.Bind<GameRoom>()
                .FromComponentInHierarchy()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<Game.Transitions>()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<Game>()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<Levels.Transitions>()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<Levels>()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<LevelEnd.Transitions>()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<LevelEnd>()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<Options.Transitions>()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<Options>()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<Pause.Transitions>()
                .AsSingle();

            Container.BindInterfacesAndSelfTo<Pause>()
                .AsSingle();

            // Tips is bound without a Transitions class.
            Container.BindInterfacesAndSelfTo<Tips>()
                .AsSingle();
            
            Container.BindInterfacesAndSelfTo<DialogOpener>()
                .AsSingle();
            
            Container.BindInterfacesAndSelfTo<DialogOpener.Transitions>()
                .AsSingle();
            
            Container.BindInterfacesAndSelfTo<CodeLockController>()
                .AsSingle();
            
            Container.BindInterfacesAndSelfTo<CodeLockControllerOther>()
                .AsSingle();
            
            Container.BindInterfacesAndSelfTo<CurbstoneLockController>()
                .AsSingle();
            
            Container.BindInterfacesAndSelfTo<RingLockController>()
                .AsSingle();
            
            Container.BindInterfacesAndSelfTo<DoorLockController>()
                .AsSingle();
            
            Container.BindInterfacesAndSelfTo<WiresLockController>()
                .AsSingle();
            
            Container.BindInterfacesAndSelfTo<CompassLockController>()
                .AsSingle();
            
            Container.BindInterfacesAndSelfTo<BarleyBreakLockController>()
                .AsSingle();
            
            // The scene RoomController is bound as is, so the container injects it through
            // InjectDependencies rather than creating it.
            Container.BindInstance(_roomController).AsSingle();
            
            // Gives RoomController its Menu signal; it depends on WindowManager from
            // InstallHelpers.
            Container.BindInterfacesAndSelfTo<RoomController.Transitions>()
                .AsSingle();
        }
    }
}
