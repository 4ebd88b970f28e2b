/*
 * Base for components that hold a number and are identified by a serialized guid. After injection
 * it fires the register signal, which lets the value manager load the stored number into it.
 */
using Abandoned;
using UnityEngine;
using Zenject;

namespace Cola
{
    public abstract class AbstractValue : MonoBehaviour, IValue
    {
        [SerializeField] private Guid _guid;

        [Inject] private Signals.RegisterValue _registerValue;

        public Guid Guid
        {
            get
            {
                return _guid;
            }
        }

        public abstract double Value { get; set; }

        [Inject]
        private void Register()
        {
            _registerValue.Fire(this);
        }
    }
}
