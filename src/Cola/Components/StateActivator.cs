/*
 * Shows the target while the provider's value lies within the threshold and hides it otherwise,
 * calling SetActive only when the state changes.
 */
using UnityEngine;

namespace Cola.Components
{
    public class StateActivator : MonoBehaviour
    {
        [SerializeField]
        private AbstractValue _provider;

        [SerializeField]
        private GameObject _target;

        [SerializeField]
        private Threshold _threshold;

        private void Update()
        {
            if (_threshold.In(_provider.Value))
            {
                if (!_target.activeSelf)
                {
                    _target.SetActive(true);
                }
            }
            else if (_target.activeSelf)
            {
                _target.SetActive(false);
            }
        }
    }
}
