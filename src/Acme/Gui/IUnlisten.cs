/*
 * Single-method stop-listening contract, inherited by both IUi and IUx.
 */
using UnityEngine;

namespace Acme.Gui
{
    public interface IUnlisten
    {
        void Unlisten();
    }
}
