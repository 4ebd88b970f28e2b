/*
 * Drives the target's local Euler angles from the provider each frame. Each non-zero axis
 * component becomes that component times the value in degrees, and zero components keep their
 * current angle.
 */
using UnityEngine;

namespace Cola.Components
{
    public class StateRotation : MonoBehaviour
    {
        [SerializeField]
        private AbstractValue _provider;

        [SerializeField]
        private Transform _target;

        [SerializeField]
        private Vector3 _axis = new Vector3(0, 0, 1);

        private void Update()
        {
            var value = (float) _provider.Value;
            var localEulerAngles = _target.localEulerAngles;

            for (int i = 0, count = 3; i < count; i++)
            {
                if (_axis[i] != 0)
                {
                    // With axis (0,0,2) and value 45, the z angle becomes 90.
                    localEulerAngles[i] = _axis[i] * value;
                }
            }
            _target.localEulerAngles = localEulerAngles;
        }
    }
}
