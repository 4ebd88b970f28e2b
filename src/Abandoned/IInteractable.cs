/*
 * Contract for something that tests a 2D point and can be triggered.
 */
using UnityEngine;

namespace Abandoned
{
    public interface IInteractable
    {
        bool Overlap(Vector2 point);
        void Interact();
    }
}
