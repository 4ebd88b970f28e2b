using System;
using Zenject;

namespace Acme.Gui
{
    /// <summary>
    /// Opens screen T. T is resolved when fired, so screens can hold signals of each other.
    /// </summary>
    public class OpenSignal<T> where T : IUx
    {
        readonly DiContainer _container;
        readonly Action<IUx> _open;

        public OpenSignal(DiContainer container, Action<IUx> open)
        {
            _container = container;
            _open = open;
        }

        public void Fire()
        {
            _open(_container.Resolve<T>());
        }
    }
}
