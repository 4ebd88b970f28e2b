/*
 * Turns mouse or touch input on one area into press, drag, release and click callbacks. Each
 * Update reads button 0 and asks Hit whether the pointer is on the area: a physics raycast against
 * _region behind a UI object named Touch, or the pointer-down flag when there is no region. It
 * then runs the press, hold and release steps in that order. Movement beyond _dragDistance turns
 * the gesture into a drag and cancels the click. A multi-finger frame suspends handling until
 * every finger lifts.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Ui
{
    /// <summary>
    /// Update also runs in the editor outside play mode.
    /// </summary>
    [ExecuteInEditMode]
    public class TouchArea : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// Callbacks are plain fields; any that is left null is skipped.
        /// </summary>
        public Action<Vector2> OnPress;
        public Action<Vector2> OnDrag;
        public Action<Vector2> OnRelease;
        public Action<Vector2> OnClick;

        /// <summary>
        /// True once the press has moved past _dragDistance; it blocks the click.
        /// </summary>
        private bool  _drag;
        /// <summary>
        /// Set if any frame of the current gesture hit the area, including the release frame;
        /// cleared on release, when a drag starts, or when two or more touches are down.
        /// </summary>
        private bool _hits;

        /// <summary>
        /// Set and cleared by pointer events on this object and read by Hit only when there is no
        /// region; Update also clears it on release and on every frame without button-0 activity.
        /// </summary>
        private bool _mouseDown;
        
        /// <summary>
        /// Largest distance seen from _previous during this press; because it only grows, a gesture
        /// that once passes the threshold stays a drag.
        /// </summary>
        private float _distance;
        
        /// <summary>
        /// Measured in screen pixels when SendDelta is on, and in local rectangle units otherwise.
        /// </summary>
        [SerializeField]
        private float _dragDistance = 12f;

        /// <summary>
        /// Point passed to OnRelease and OnClick, and to OnPress in delta mode: the world hit point
        /// from Hit, or the screen position from OnPointerDown.
        /// </summary>
        private Vector3 _touch;
        /// <summary>
        /// Baseline for distance and drag deltas; reset on press and moved to the current point
        /// after each OnDrag.
        /// </summary>
        private Vector3 _previous;
        
        /// <summary>
        /// True: OnPress gets _touch and OnDrag gets the screen-pixel change since the last drag
        /// frame. False: both get the pointer as a local point in this RectTransform.
        /// </summary>
        public bool SendDelta = true;
        
        [SerializeField] private Collider _region;

        private EventSystem _eventSystem;
        private RectTransform _rectTransform;
        /// <summary>
        /// Records that the last handled frame had two or more touches.
        /// </summary>
        private bool _doubleTouch;

        private void Start()
        {
            // A region set in the inspector is kept; otherwise the own collider, if any, is taken.
            if (_region == null)
            {
                _region = GetComponent<Collider>();
            }
            _rectTransform = GetComponent<RectTransform>();
            _eventSystem = EventSystem.current;
        }

        /// <summary>
        /// Replaces the region Hit tests against; null makes Hit fall back to the pointer-down
        /// flag.
        /// </summary>
        public void SetCollider(Collider collider)
        {
            _region = collider;
        }

        /// <summary>
        /// Only the frontmost UI raycast result is checked, and it must be named Touch before the
        /// physics ray is cast. When the ray hits the region, the world point goes to _touch; every
        /// other outcome returns false.
        /// </summary>
        private bool Hit()
        {
            if (_region != null)
            {
                var data = new PointerEventData(_eventSystem);
                data.position = Input.mousePosition;

                var results = new System.Collections.Generic.List<RaycastResult>();
                
                _eventSystem.RaycastAll(data, results);

                if (results.Count > 0)
                {
                    if (results[0].gameObject.name.Equals("Touch"))
                    {
                        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        RaycastHit info;
                        
                        if (Physics.Raycast(ray, out info))
                        {
                            if (info.transform.gameObject == _region.gameObject)
                            {
                                _touch = info.point;
                                
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Without a region, a hit means this object got a pointer down that has not yet
                // been released.
                return _mouseDown;
            }
            
            return false;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            _mouseDown = false;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _mouseDown = true;
            // With a region, Hit later overwrites this screen position with the world hit point.
            _touch = eventData.position;
        }

        private void Update()
        {

            bool hits = false;

            Vector2 res = new Vector2();
            
            // Hit and the local point are computed only on frames where button 0 is pressed, held
            // or released; other frames clear _mouseDown so a no-region hit cannot carry over
            // between gestures.
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
            {
                
                hits = Hit();
                
                if (!SendDelta)
                {
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(_rectTransform, Input.mousePosition, Camera.main, out res);
                }
            }
            else
            {
                _mouseDown = false;
            }
            
            // After a frame with two or more touches, every frame is skipped until no touch
            // remains, so the fingers left over from a multi-touch gesture cannot produce a press
            // or a click.
            if (_doubleTouch && Input.touchCount != 0)
            {
                return;
            }
            
            _doubleTouch = Input.touchCount > 1;

            // A hit on any frame keeps _hits set, but only while fewer than two touches are down.
            _hits = (_hits || hits) && Input.touchCount < 2;
            
            // On the press frame the baseline, drag flag and distance are reset before OnPress
            // runs.
            if (Input.GetMouseButtonDown(0) && hits)
            {
                if (SendDelta)
                {
                    _previous = Input.mousePosition;
                }
                else
                {
                    _previous = res;
                }
                _drag = false;
                _distance = 0;

                if (OnPress != null)
                {
                    if (SendDelta)
                    {
                        OnPress(_touch);
                    }
                    else
                    {
                        OnPress(res);
                    }
                }
            }

            // Hold steps run only on frames that still hit, so with a region the pointer has to
            // stay over it.
            if (Input.GetMouseButton(0) && hits)
            {
                if (SendDelta)
                {
                    // Example: press at (100,100) and move to (110,110). The distance is about
                    // 14.1, which is above 12, so the drag starts and OnDrag gets (10,10).
                    _distance = Mathf.Max(Vector2.Distance(_previous, Input.mousePosition), _distance);
                }
                else
                {
                    _distance = Mathf.Max(Vector2.Distance(_previous, res), _distance);
                }
                
                if (_distance > _dragDistance)
                {
                    // A drag starts only with fewer than two touches, but the click is cancelled
                    // either way.
                    _drag = Input.touchCount < 2;
                    _hits = false;
                }

                if (_drag && Input.touchCount < 2 && OnDrag != null)
                {
                    if (SendDelta)
                    {
                        // The first delta covers all movement since the press, because _previous
                        // is still the press point.
                        OnDrag(Input.mousePosition - _previous);
                    }
                    else
                    {
                        OnDrag(res);
                    }

                    if (SendDelta)
                    {
                        _previous = Input.mousePosition;
                    }
                    else
                    {
                        _previous = res;
                    }
                }
            }

            // Runs on every button-0 release, whether or not it hit, so OnRelease also fires for
            // releases that never pressed the area.
            if (Input.GetMouseButtonUp(0))
            {
                if (OnRelease != null)
                {
                    OnRelease(_touch);
                }

                // A click needs a hit at some point in the gesture and no drag.
                if (_hits && !_drag && OnClick != null)
                {
                    OnClick(_touch);
                }
                
                _hits = false;
                _mouseDown = false;
            }
        }
    }
}
