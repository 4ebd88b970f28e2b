/*
 * A value provider that keeps its number in a serialized field, which can be edited in the
 * inspector.
 */
using UnityEngine;

namespace Cola.Components
{

    public class ValueCache : AbstractValue
    {
        [SerializeField] private double _value;

        public override double Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
