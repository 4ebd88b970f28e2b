/*
 * Wraps Unity mouse input and main-camera conversions: button state queries, the raw screen
 * position, and cursor points converted with the WorldPoint extension. The Position overloads add
 * a depth offset from Z, so the point is taken at the given transform's distance from the camera.
 */
using Utils;

namespace Hundred
{
    using UnityEngine;

    public class InputHelper
    {

        public Vector2 MousePosition()
        {
            // The conversion to Vector2 drops the z component of Input.mousePosition.
            return Input.mousePosition;
        }

        public Vector2 ScreenPosition(Vector3 position)
        {
            return Camera.main.WorldToScreenPoint(position);
        }

        private Vector3 Z(Transform transform)
        {
            // The offset is the z distance from the camera to the transform; a camera at z -10 and
            // a transform at z 0 give (0,0,10).
            return new Vector3(0, 0, 1) * -(Camera.main.transform.position - transform.position).z;
        }

        public bool IsGame()
        {
            return true;
        }

        /// <summary>
        /// Click, Released and Pressed all require IsGame, which returns true, so only the mouse
        /// button state decides the result.
        /// </summary>
        public bool Click(int button = 0)
        {
            return IsGame() && Input.GetMouseButtonDown(button);
        }

        public bool Released(int button = 0)
        {
            return IsGame() && Input.GetMouseButtonUp(button);
        }

        public bool Pressed(int button = 0)
        {
            return IsGame() && Input.GetMouseButton(button);
        }

        public bool InRadius(Transform transform, float radius)
        {
            // Measures, with the Length extension, from the cursor's point at the transform's
            // depth to the transform's position; the result is true only when that is below
            // radius.
            return Position(transform).Length(transform.position) < radius;
        }

        public Vector3 CursorPosition()
        {
            return Input.mousePosition.WorldPoint(Camera.main);
        }

        public Vector2 CursorPosition2D()
        {
            return (Vector2) Input.mousePosition.WorldPoint(Camera.main);
        }

        public Vector3 Position(Transform transform)
        {
            return (Input.mousePosition + Z(transform)).WorldPoint(Camera.main);
        }

        public Vector3 Position(Transform transform, Vector3 pointer)
        {
            return (pointer + Z(transform)).WorldPoint(Camera.main);
        }
    }


}
