using System;
using UnityEngine;

namespace PDollarGestureRecognizer
{
    /// <summary>
    /// Reads a pointer stroke from Input on each Tick and, on release, reports the arrow of its
    /// main direction in screen space (y up) to the one listener. A stroke shorter than MinLength
    /// pixels reports nothing.
    /// </summary>
    public class GestureHandler
    {
        private const float MinLength = 20f;

        private Action<GestureType> _listener;
        private Vector3 _start;
        private bool _pressed;

        /// <summary>
        /// A later call replaces the listener.
        /// </summary>
        public void Listen(Action<GestureType> listener)
        {
            _listener = listener;
        }

        public void Tick()
        {
            if (Input.GetMouseButtonDown(0))
            {
                _start = Input.mousePosition;
                _pressed = true;
            }

            if (!_pressed || !Input.GetMouseButtonUp(0))
            {
                return;
            }

            _pressed = false;
            var gesture = Direction(Input.mousePosition - _start);

            if (gesture != GestureType.NONE)
            {
                _listener(gesture);
            }
        }

        private static GestureType Direction(Vector3 stroke)
        {
            if (Mathf.Max(Mathf.Abs(stroke.x), Mathf.Abs(stroke.y)) < MinLength)
            {
                return GestureType.NONE;
            }

            if (Mathf.Abs(stroke.x) > Mathf.Abs(stroke.y))
            {
                return stroke.x > 0 ? GestureType.RIGHT_ARROW : GestureType.LEFT_ARROW;
            }

            return stroke.y > 0 ? GestureType.UP_ARROW : GestureType.DOWN_ARROW;
        }
    }
}
