namespace Acme.Gui
{
    /// <summary>
    /// Logic of one screen over its view: listens once the view is shown, unlistens before it hides.
    /// </summary>
    public abstract class UxManager : IUx
    {
        readonly Prefab _view;

        protected UxManager(Prefab view)
        {
            _view = view;
        }

        public abstract void Listen();

        public virtual void Show()
        {
            _view.Show(Listen);
        }

        /// <summary>
        /// The view may animate out; it ends inactive unless it was shown again meanwhile.
        /// </summary>
        public virtual void Hide()
        {
            Unlisten();
            var shows = _view.Shows;
            _view.Hide(() =>
            {
                if (_view && _view.Shows == shows) _view.gameObject.SetActive(false);
            });
        }

        public virtual void Unlisten()
        {
            _view.Unlisten();
        }

        public void Unload()
        {
            _view.Unload();
        }
    }
}
