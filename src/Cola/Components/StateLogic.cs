/*
 * Combines two values into a 0 or 1 output. Each input is tested against the same threshold, and
 * the two results go through And, Or or Xor. Value is written only when that result differs from
 * the current one.
 */
using UnityEngine;
using UnityEngine.Serialization;


namespace Cola.Components
{
    public class StateLogic : AbstractValue
    {
        [SerializeField]
        private AbstractValue _a;
        [SerializeField]
        private AbstractValue _b;

        [SerializeField]
        private Threshold _threshold;

        [SerializeField]
        private LogicOperator _operation;

        public override double Value
        {
            get;
            set;
        }

        private void Update()
        {
            bool a = _threshold.In(_a.Value);
            bool b = _threshold.In(_b.Value);
            // Any Value other than exactly 1 reads as false. An outside write of 0.5 therefore
            // stays until the result becomes true.
            bool value = Value == 1;

            switch (_operation)
            {
                case LogicOperator.And:
                    if ((a && b) != value)
                    {
                        Value = a && b ? 1 : 0;
                    }
                    break;
                case LogicOperator.Or:
                    if ((a || b) != value)
                    {
                        Value = a || b ? 1 : 0;
                    }
                    break;
                case LogicOperator.Xor:
                    if ((a ^ b) != value)
                    {
                        Value = a ^ b ? 1 : 0;
                    }
                    break;
            }
        }
    }
}
