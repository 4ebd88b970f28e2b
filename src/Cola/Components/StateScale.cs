/*
 * Each frame reads the provider's value and writes it into the target's local scale on every axis
 * whose weight is non-zero, multiplied by that weight; axes with a zero weight keep their current
 * scale.
 */
namespace Cola.Components
{
    using UnityEngine;

    public class StateScale : MonoBehaviour
    {
        [SerializeField] private AbstractValue _provider;
        [SerializeField] private Transform _target;
        [SerializeField] private Vector3 _axis = new Vector3(0, 1, 0);

        private void Update()
        {
            var value = (float)_provider.Value;

            var scale = _target.localScale;
            
            // With the default axis (0,1,0) and a value of 0.5, only y becomes 0.5, while x and z
            // are left as they were.
            for (var i = 0; i < 3; i++)
            {
                if (_axis[i] != 0)
                {
                    scale[i] = _axis[i] * value;
                }
            }
            
            D.Log(scale);
            
            _target.localScale = scale;
        }
    }
}
