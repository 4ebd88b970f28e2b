/*
 * Screen contract with immediate show and hide, unload, listen and unlisten.
 */
using UnityEngine;

namespace Acme.Gui
{
    public interface IUx : IListen, IUnlisten
    {
        void Show();
        void Hide();
        void Unload();
    }
}
