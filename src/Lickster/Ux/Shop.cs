using Acme.Gui;
using UnityEngine;

namespace Lickster.Ux
{
    /// <summary>
    /// Builds the shop view but attaches no listeners, so its buttons do nothing.
    /// </summary>
    public sealed class Shop : UxManager
    {
        readonly Transitions                            _transitions;
        readonly Ui.Shop                                _view;

        public Shop(
                Transitions                             transitions,
                Ui.Shop                                 view) : base(view)
        {
            _transitions = transitions;
            _view = view;
        }

        public override void Listen()
        {
        }

        public class Transitions
        {
        }
    }
}
