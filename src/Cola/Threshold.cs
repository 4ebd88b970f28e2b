/*
 * Decides whether a number counts as on: the number is mapped through the curve and then checked
 * against the inclusive range from _from to _to.
 */
using System;
using UnityEngine;

namespace Cola
{
    [Serializable]
    public class Threshold
    {
        [SerializeField, Range(0, 1f)] private float _from = 0.99f;
        [SerializeField, Range(0, 1f)] private float _to = 1f;
        [SerializeField] private bool _including = true;
        [SerializeField] private AnimationCurve _curve = AnimationCurve.Linear(0, 0, 1, 1);

        public bool In(double value)
        {
            // XOR with !_including inverts the result when _including is off. With the defaults,
            // 0.995 maps to 0.995 and counts as in, while 0.5 counts as out.
            return Between(_curve.Evaluate((float)value)) ^ !_including;
        }

        public bool Between(double value)
        {
            return value >= _from && value <= _to;
        }

        public bool Epsilon(double value)
        {
            return value <= Mathf.Abs(_from - _to);
        }
        
        public bool Out(double value)
        {
            return !In(value);
        }
    }
}
