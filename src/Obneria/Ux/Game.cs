/*
 * Controls the gameplay window: on Listen it shows banners, gives the view the cell container,
 * wires pause, tips, cell clicks and the tick, and loads the current level when no room is loaded
 * yet. A cell click either selects a single cell or, while building, collects component cells
 * until a build is complete, and then the built item is put into the container. The view drives
 * Tick, which advances input and then the room each time it is called.
 */
using Acme.Gui;
using Backpack;
using Cola;
using Obneria.Components;
using Obneria.Gameplay;
using Obneria.Helpers;
using Obneria.Signals;
using Obneria.Ui;
using Acme.Advertise;
using Zenject;

namespace Obneria.Ux
{
    public class Game : UxManager
    {
        readonly Ui.Game _view;
        readonly GameRoom _gameRoom;
        readonly Transitions _transitions;
        readonly CellContainer _container;
        readonly InputController _input;
        readonly QuestSignal.LevelStart _levelStart;
        private readonly RoomController _roomController;
        private readonly BannerController _banners;
        private bool _isComplete;
        private readonly BuildItems _buildItems;

        private int _previous = -1;

        [Inject]
        public Game(Ui.Game view, GameRoom gameRoom, Transitions transitions, CellContainer container, InputController input, QuestSignal.LevelStart levelStart, RoomController roomController, BannerController banners) : base(view)
        {
            _view = view;
            _gameRoom = gameRoom;
            _transitions = transitions;
            _container = container;   
            _input = input;
            _levelStart = levelStart;
            _roomController = roomController;
            _banners = banners;
            // BuildItems works over the same container the view shows, so the selections made in
            // OnCell are the ones it inspects.
            _buildItems = new BuildItems(_container);
        }
        
        public override void Listen()
        {
            _banners.Show();
            _view.Set(_container.Container);
            _view.Listen(_transitions.Pause.Fire, _transitions.Tips.Fire, OnCell, Tick);
            // A level is loaded here only when no room is current; Levels loads the chosen level
            // before opening this window, so that level is not replaced.
            if (_roomController.CurrentRoom == null)
            {
                _roomController.LoadCurrentLevel();
            }
        }

        private void OnCell(int cell)
        {
            // In build mode, selections accumulate; outside it, the previous selection is cleared
            // before the new cell is selected.
            if (_buildItems.IsBuildItem())
            {
                _container.Select(cell);
                if (_buildItems.IsComponentsSelected())
                {
                    // The name is read before RemoveBuildItems runs, and a new ThingType with that
                    // name is then put into the container.
                    string name = _buildItems.GetNameForBuild();
                    _buildItems.RemoveBuildItems();
                    D.Log("name=", name);
                    _container.Put(0, new ThingType(name),  1);
                }
            }
            else
            {
                _container.Deselect();
                _container.Select(cell);
            }
        }


        private void Tick()
        {
            // While the level is not complete, input is ticked before the room on every call.
            if (!_isComplete)
            {
                _input.Tick();
                _gameRoom.Tick();
            }
        }

        public class Transitions
        {
            public readonly OpenSignal<Pause> Pause;
            public readonly OpenSignal<Tips> Tips;

            [Inject]
            public Transitions(WindowManager window)
            {
                Pause = window.Window<Pause>();
                Tips = window.PopUp<Tips>();
            }
        }
    }
}
