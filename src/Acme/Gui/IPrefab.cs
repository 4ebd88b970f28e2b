/*
 * Contract to attach under a parent GameObject and to detach again.
 */
using UnityEngine;

namespace Acme.Gui

{
    public interface IPrefab
    {
        void Attach(GameObject parent);
        void Detach();
    }
}
