/*
 * Press, drag, release and click handling built like TouchArea, but with the delta mode as a
 * serialized private field, no edit-mode execution, and ResetDragging for outside callers. Each
 * Update finds a hit through Hit, then runs the press, hold and release steps in order. Movement
 * past _dragDistance makes the gesture a drag and cancels the click. A frame with two or more
 * touches pauses all handling until every finger lifts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Ui
{
    public class UiTouchArea : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// Callbacks are plain fields; any left null is skipped.
        /// </summary>
        public Action<Vector2> OnPress;
        public Action<Vector2> OnDrag;
        public Action<Vector2> OnRelease;
        public Action<Vector2> OnClick;

        /// <summary>
        /// True once movement passes _dragDistance; it suppresses OnClick on release.
        /// </summary>
        private bool  _drag;
        /// <summary>
        /// Sticky hit flag for the current gesture; a hit on any frame, including the release
        /// frame, sets it. It is cleared on release, when a drag starts, or while two or more
        /// touches are down.
        /// </summary>
        private bool _hits;

        /// <summary>
        /// Read by Hit only when there is no region; it is cleared by pointer up, by release, and
        /// on every frame without button-0 activity.
        /// </summary>
        private bool _mouseDown;
        
        /// <summary>
        /// Maximum distance from _previous during this press; it never shrinks, so a drag does not
        /// revert.
        /// </summary>
        private float _distance;
        
        [SerializeField]
        private float _dragDistance = 12f;

        /// <summary>
        /// World hit point from Hit, or the screen position from OnPointerDown when there is no
        /// region; passed to OnRelease, OnClick and, in delta mode, OnPress.
        /// </summary>
        private Vector3 _touch;
        /// <summary>
        /// Drag baseline: set on press and advanced after each OnDrag, so deltas are per drag
        /// frame.
        /// </summary>
        private Vector3 _previous;
        
        [SerializeField]
        private bool _sendDelta = true;
        
        [SerializeField] private Collider _region;

        private EventSystem _eventSystem;
        /// <summary>
        /// Set when the last handled frame had two or more touches.
        /// </summary>
        private bool _doubleTouch;
        private RectTransform _rectTransform;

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
        /// Null makes Hit fall back to the pointer-down flag.
        /// </summary>
        public void SetCollider(Collider collider)
        {
            _region = collider;
        }

        /// <summary>
        /// Clears the drag, pointer-down and multi-touch flags, so the next Update runs even with
        /// touches still down; _hits, _distance and _previous are left as they are.
        /// </summary>
        public void ResetDragging()
        {
            _drag = false;
            _mouseDown = false;
            _doubleTouch = false;
        }

        /// <summary>
        /// With a region, the frontmost UI raycast result must be named Touch and the physics ray
        /// from the main camera must hit the region's object; the hit point then goes to _touch.
        /// Any other outcome returns false.
        /// </summary>
        private bool Hit()
        {
            if (_region != null)
            {
                var data = new PointerEventData(_eventSystem);
                data.position = Input.mousePosition;

                var results = new List<RaycastResult>();
                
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
                        }
                    }
                }
            }
            else
            {
                // Without a region, a hit is simply an unreleased pointer down on this object.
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
            _touch = eventData.position;
        }

        private void Update()
        {

            bool hits = false;

            var res = new Vector2();
            
            // Hit and the local point are evaluated only on frames with button 0 pressed, held or
            // released; other frames reset _mouseDown.
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
            {
                
                hits = Hit();
                
                if (!_sendDelta)
                {
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(_rectTransform, Input.mousePosition, Camera.main, out res);
                }
            }
            else
            {
                _mouseDown = false;
            }
            
            // Skips every frame after a multi-touch frame until all touches end.
            if (_doubleTouch && Input.touchCount != 0)
            {
                return;
            }
            
            _doubleTouch = Input.touchCount > 1;

            // Hits accumulate across the gesture, but only while fewer than two touches are down.
            _hits = (_hits || hits) && Input.touchCount < 2;
            
            // The press frame resets the baseline, drag flag and distance before OnPress.
            if (Input.GetMouseButtonDown(0) && hits)
            {
                if (_sendDelta)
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
                    if (_sendDelta)
                    {
                        OnPress(_touch);
                    }
                    else
                    {
                        OnPress(res);
                    }
                }
            }

            // Hold steps need a hit on this frame too.
            if (Input.GetMouseButton(0) && hits)
            {
                if (_sendDelta)
                {
                    // Example: pressing at (200,50) and moving to (212,55) gives a distance of 13,
                    // which passes 12 and starts the drag.
                    _distance = Mathf.Max(Vector2.Distance(_previous, Input.mousePosition), _distance);
                }
                else
                {
                    _distance = Mathf.Max(Vector2.Distance(_previous, res), _distance);
                }
                
                if (_distance > _dragDistance)
                {
                    // The click is cancelled even when multi-touch keeps the drag from starting.
                    _drag = Input.touchCount < 2;
                    _hits = false;
                }

                if (_drag && Input.touchCount < 2 && OnDrag != null)
                {
                    if (_sendDelta)
                    {
                        // Delta since the last drag frame; the first covers everything since the
                        // press.
                        OnDrag(Input.mousePosition - _previous);
                    }
                    else
                    {
                        OnDrag(res);
                    }

                    if (_sendDelta)
                    {
                        _previous = Input.mousePosition;
                    }
                    else
                    {
                        _previous = res;
                    }
                }
            }

            // OnRelease fires on every button-0 release, whether or not this gesture hit the area.
            if (Input.GetMouseButtonUp(0))
            {
                if (OnRelease != null)
                {
                    OnRelease(_touch);
                }

                // Click only when a hit occurred and the gesture never became a drag.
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
