/*
 * Single-method contract to start listening; IUx combines it with IUnlisten.
 */
using UnityEngine;

namespace Acme.Gui
{
    public interface IListen
    {
        void Listen();
    }
}
