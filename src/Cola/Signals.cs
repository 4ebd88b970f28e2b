/*
 * Declares the Zenject signal types used here: interactable registration with a priority, value
 * registration, save and load requests for a value, and the start of a location swap.
 */
using UnityEngine;

namespace Cola
{
    using Abandoned;
    using Zenject;

    public class Signals
    {
        public class RegisterInteractable : Signal<IInteractable, int, RegisterInteractable> { }
        
        public class RegisterValue : Signal<IValue, RegisterValue> { }

        public class SaveValue : Signal<IValue, SaveValue> { }

        public class LoadValue : Signal<IValue, LoadValue> { }

        public class OnLocationSwapBegin : Signal<OnLocationSwapBegin>
        {
        }
    }

}
