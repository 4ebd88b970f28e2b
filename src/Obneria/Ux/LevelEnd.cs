/*
 * Controls the level-end window, wiring its continue action to OnContinue and its menu action to
 * the menu window transition.
 */
using Acme.Advertise;
using Acme.Gui;
using Obneria.Ui;
using Zenject;

namespace Obneria.Ux
{
    public partial class LevelEnd : UxManager
    {
        readonly Ui.LevelEnd _view;
        readonly Transitions _transitions;

        public LevelEnd(Ui.LevelEnd view, Transitions transitions) : base(view)
        {
            _view = view;
            _transitions = transitions;
        }

        public override void Listen()
        {
            _view.Listen(OnContinue, _transitions.Menu.Fire);
        }

        /// <summary>
        /// Holds the window transition this screen opens, resolved once from the WindowManager.
        /// </summary>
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
