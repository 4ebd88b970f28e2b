/*
 * Draggable handle that invokes a UnityEvent when it is released far enough from where it started.
 * On a button-0 press, Update checks that InputHelper.Click(0) is true and that the cursor is over
 * this object's own collider. While pressed and active, the handle follows the mouse, clamped into
 * the _constrain box. On release, CheckTrigger compares the travelled distance with a fraction of
 * that box's diagonal.
 */
using Hundred;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace Widgets.Buttons
{
    [RequireComponent(typeof(BoxCollider2D))]
    public class SliderInput : MonoBehaviour
    {
        [SerializeField] protected BoxCollider2D _constrain;

        /// <summary>
        /// Local position captured in Start; the trigger distance is measured from here.
        /// </summary>
        protected Vector3 _anchorPosition;
        protected Vector3 _previous;
        protected Vector3 _position;
        /// <summary>
        /// Object position minus the reported cursor position at press time, added to every later
        /// target position.
        /// </summary>
        protected Vector3 _offset;

        protected bool _pressed;

        /// <summary>
        /// Fraction, from 0 to 1, of the constraint box's diagonal that the handle must travel.
        /// </summary>
        [Range(0,1)]
        [SerializeField] protected float _triggerValue;
        
        /// <summary>
        /// Nothing in this class clears it, so CheckTrigger fires the event at most once here.
        /// </summary>
        protected bool _triggered;

        [SerializeField] protected UnityEvent _event;
        
        [SerializeField] private float _radius = 1.0f;

        [Inject] private InputHelper _inputHelper;

        /// <summary>
        /// When false, the handle stops following the pointer, but presses and release checks still
        /// run.
        /// </summary>
        protected bool _active = true;
        
        private void Start()
        {
            _anchorPosition = transform.localPosition;
        }

        public void SetActive(bool state)
        {
            _active = state;
        }
      
        private void SetPosition(Vector2 position)
        {
            // Mouse screen point converted with the main camera, shifted by the press offset, then
            // clamped.
            Vector3 objPosition = Camera.main.ScreenToWorldPoint(position) + _offset;
            objPosition = ClampPositionCollider(objPosition);

            transform.position = objPosition;
        }

        private void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (_inputHelper.Click(0))
                {
                    if (GetComponent<Collider2D>().OverlapPoint((Vector2) _inputHelper.CursorPosition()))
                    {
                        _offset = transform.position - _inputHelper.CursorPosition();

                        _pressed = true;
                    }
                }
            }

            if (_pressed && _active)
            {
                SetPosition(Input.mousePosition);
            }

            // Release is checked after the move, so CheckTrigger sees this frame's position.
            if (Input.GetMouseButtonUp(0))
            {
                if (_pressed)
                {
                    CheckTrigger();

                    _pressed = false;
                }
            }
        }

        public virtual void CheckTrigger()
        {
            // Example: a 4 by 3 box has a diagonal of 5, so with _triggerValue 0.4 the handle must
            // end more than 2 from its anchor. Firing also turns dragging off.
            if (Vector3.Distance(transform.localPosition, _anchorPosition) > _constrain.size.magnitude * _triggerValue && !_triggered)
            {
                _event.Invoke();
                _triggered = true;
                
                SetActive(false);
            }
        }
        
        private Vector3 ClampPositionCollider(Vector3 position)
        {
           // Clamps to the constraint's box in world space: half its size each way from its
           // position, through its transform, so a moved or scaled parent counts.
           var min = _constrain.transform.TransformPoint(-_constrain.size / 2);
           var max = _constrain.transform.TransformPoint(_constrain.size / 2);
           // Only x and y are clamped; z keeps the converted value.
           position.x = Mathf.Clamp(position.x, min.x, max.x);
           position.y = Mathf.Clamp(position.y, min.y, max.y);

           return position;
        }
    }
}
