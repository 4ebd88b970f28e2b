using System;
using Zenject;

namespace Acme.Gui
{
    /// <summary>
    /// Opens screens as windows (hiding what is shown) or pop-ups (over what is shown), and goes
    /// back through what is open. A screen already open is returned to, not opened twice.
    /// </summary>
    public class WindowManager : IDisposable
    {
        readonly DiContainer _container;
        readonly NavigationStackNoRoot _stack;
        readonly NavigationSignal.OnBack _onBack;

        public WindowManager(DiContainer container, NavigationStackNoRoot stack, NavigationSignal.OnBack onBack)
        {
            _container = container;
            _stack = stack;
            _onBack = onBack;
            _onBack.Listen(Back);
        }

        public OpenSignal<T> Window<T>() where T : IUx
        {
            return new OpenSignal<T>(_container, x => Open(x, false));
        }

        public OpenSignal<T> PopUp<T>() where T : IUx
        {
            return new OpenSignal<T>(_container, x => Open(x, true));
        }

        public void ToRoot()
        {
            ReturnTo(0);
        }

        void Back()
        {
            ReturnTo(_stack.Count - 2);
        }

        void Open(IUx screen, bool popUp)
        {
            var index = _stack.IndexOf(screen);
            if (index >= 0)
            {
                ReturnTo(index);
                return;
            }

            if (popUp)
            {
                if (_stack.Top != null) _stack.Top.Unlisten();
            }
            else
            {
                // Hides what is on view: the top and the screens under its pop-ups.
                var firstShown = _stack.FirstShown;
                for (var i = _stack.Count - 1; i >= firstShown && i >= 0; i--)
                    _stack[i].Hide();
            }

            _stack.Push(screen, popUp);
            screen.Show();
        }

        /// <summary>
        /// Closes the screens above index; the screen there listens again, shown first if hidden.
        /// Nothing happens when it is already on top (or out of the stack).
        /// </summary>
        void ReturnTo(int index)
        {
            if (index < 0 || index >= _stack.Count - 1) return;

            var firstShown = _stack.FirstShown;
            for (var i = _stack.Count - 1; i > index; i--)
            {
                var screen = _stack.Pop();
                if (i >= firstShown) screen.Hide();
            }

            if (index >= firstShown) _stack.Top.Listen();
            else _stack.Top.Show();
        }

        public void Dispose()
        {
            _onBack.Unlisten(Back);
        }
    }
}
