/*
 * Places the target along the axis scaled by the provider's value each frame: value 2 with axis
 * (0,1,0) gives local position (0,2,0).
 */
using UnityEngine;

namespace Cola.Components
{
    public class StatePosition : MonoBehaviour
    {
        [SerializeField]
        private AbstractValue _provider;

        [SerializeField]
        private Transform _target;

        [SerializeField]
        private Vector3 _axis = new Vector3(0, 1, 0);

        private void Update()
        {
            _target.localPosition = _axis*(float)_provider.Value;
        }
    }
}
