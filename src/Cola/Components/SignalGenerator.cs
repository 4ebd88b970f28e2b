/*
 * Produces a value that changes with time. Elapsed time is wrapped into one period of _duration,
 * reshaped by the loop curve and fed to the signal curve. It holds its last value after _cycles
 * periods, or never stops when _cycles is 0.
 */
using UnityEngine;

namespace Cola.Components
{
    public class SignalGenerator : AbstractValue
    {
        [SerializeField] private AnimationCurve _signal;
        [SerializeField] private int _cycles;
        [SerializeField] private AnimationCurve _loop = AnimationCurve.Linear(0, 0, 1, 1);
        [SerializeField] private float _duration = 1f;

        private float Progress
        {
            get { return _loop.Evaluate(_time / _duration % 1); }
        }

        private float _time;

        public override double Value { get; set; }

        private void Update()
        {
            if (_cycles == 0 || Mathf.FloorToInt(_time / _duration) < _cycles)
            {
                Value = _signal.Evaluate(Progress);
                _time += Time.deltaTime;
            }
        }
    }
}
