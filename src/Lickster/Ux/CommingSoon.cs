/*
 * Manager for the placeholder popup: it logs when constructed and, on Listen, points the back
 * button at the back navigation signal.
 */
using Acme.Gui;
using Lickster.Ui;

namespace Lickster.Ux
{
    public class CommingSoon : UxManager
    {
        readonly NavigationSignal.OnBack                _onBack;
        readonly Ui.CommingSoon                         _view;

        public CommingSoon(
            Ui.CommingSoon                              view, 
            NavigationSignal.OnBack                     onBack) : base(view)
        {
            _view = view;
            _onBack = onBack;
            D.Log("Comming soon!");
        }

        public override void Listen()
        {
            _view.Listen(_onBack.Fire);
        }
    }
}
