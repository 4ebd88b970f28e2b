/*
 * When injected, gets the window for type T from the window manager and fires it.
 */
using Acme.Gui;
using UnityEngine;
using Zenject;

namespace Common
{
    public class CodePoint<T> where T : IUx
    {
        [Inject]
        private void Enter(WindowManager windowManager)
        {
            windowManager.Window<T>().Fire();
        }
    }
}
