namespace Cola
{
    using System.Collections.Generic;
    using Abandoned;
    using UnityEngine;
    using Zenject;

    /// <summary>
    /// Holds the interactables registered through the RegisterInteractable signal, together with
    /// their priorities. Check triggers the single overlapping interactable that has the highest
    /// priority. The two lists run in parallel and must stay the same length, so Register and Clear
    /// always change both.
    /// </summary>
    public class InteractManager : IInitializable, System.IDisposable
    {

        private readonly Signals.RegisterInteractable _registerInteractable;
        private readonly List<IInteractable> _interactables = new List<IInteractable>();
        private readonly List<int> _priorities = new List<int>();

        public InteractManager(Signals.RegisterInteractable registerInteractable)
        {
            _registerInteractable = registerInteractable;
        }

        public void Initialize()
        {
            _registerInteractable.Listen(Register);
        }

        private void Register(IInteractable interactable, int priority)
        {
            // A repeated registration is ignored, so the priority given the first time is the one
            // that stays.
            if (_interactables.Contains(interactable))
            {
                return;
            }
            _interactables.Add(interactable);
            _priorities.Add(priority);
        }

        public bool Check(Vector2 position)
        {
            IInteractable last = null;
            // This is the starting bar, so an interactable with a priority of -100000 or lower can
            // never be picked.
            int lastPriority = -100000;
            for (int i = 0, len = _interactables.Count; i < len; i++)
            {
                // Only a strictly higher priority replaces the current pick, so among equal
                // priorities the earliest registered one that overlaps wins; with priorities 1, 3,
                // 3 all overlapping, the second is picked.
                if (_priorities[i] > lastPriority)
                {
                    if (_interactables[i].Overlap(position))
                    {
                        last = _interactables[i];
                        lastPriority = _priorities[i];
                    }
                }
            }

            // Returns true when an interactable was triggered and false when nothing overlapped
            // the point.
            if (last != null)
            {
                last.Interact();
                return true;
            }

            return false;
        }

        public void Clear()
        {
            _interactables.Clear();
            _priorities.Clear();
        }

        public void Dispose()
        {
            _registerInteractable.Unlisten(Register);
        }
    }

}
