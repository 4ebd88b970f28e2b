/*
 * Puzzle contract to reset the puzzle and to assign its LockTrigger.
 */
using Obneria.Components.Interfaces;
using UnityEngine;

namespace Obneria.Components.Interfaces
{
    public interface IPuzzle
    {
        void ResetPuzzle();
        void SetLock(LockTrigger trigger);
    }
}
