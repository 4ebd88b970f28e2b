using Zenject;

namespace Acme.Gui
{
    /// <summary>
    /// Navigation signals; each one is declared by the game's installer.
    /// </summary>
    public class NavigationSignal
    {
        /// <summary>
        /// Closes the screen on top and returns to the one below.
        /// </summary>
        public class OnBack : Signal<OnBack> { }
    }
}
