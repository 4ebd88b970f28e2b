/*
 * Toggle whose state comes from the caller. A click asks the function given to Listen for the new
 * value, and SetState shows that value by fading the first child's UIWidget.
 */
using System;
using Acme.Utils;
using DG.Tweening;
using UnityEngine;
using Zenject;
using Quaternion = UnityEngine.Quaternion;
using Vector3 = UnityEngine.Vector3;

namespace Widgets
{
    public class ToggleButton : MonoBehaviour
    {
        /// <summary>
        /// Must be set through Listen before the first click; its return value becomes the new
        /// state.
        /// </summary>
        private Func<bool> _toggle;
        private bool _state;
        private UIWidget _child;
        private Transform _it;

        /// <summary>
        /// Needs a first child that carries a UIWidget.
        /// </summary>
        private void OnEnable()
        {
            _it = transform;
            _child = _it.GetChild(0).GetComponent<UIWidget>();
        }
        
        public void SetState(bool value)
        {
            _state = value;
            
            // On fades the child to alpha 0 over 0.3 seconds; off fades it back to 1.
            if (_state)
            {
                On();
            }
            else
            {
                Off();
            }
        }

        public void Listen(Func<bool> toggle)
        {
            _toggle = toggle;
            
            UIEventListenerHelper.ListenClick(gameObject, Click);
        }
        
        public void Unlisten()
        {
            UIEventListenerHelper.UnlistenClick(gameObject);
        }
        
        private void Click()
        {
            // Scale is reset to 1 before each state change.
            _it.localScale = new Vector3(1,1,1);  
            SetState(_toggle());
        }

        private void On()
        {
            _child.DOAlpha(0, 0.3f);
        }

        private void Off ()
        {
            _child.DOAlpha(1, 0.3f);
        }
    }
}
