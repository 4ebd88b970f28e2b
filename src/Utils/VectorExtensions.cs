/*
 * Two Vector3 extension shortcuts: a screen point turned into a world point through the given
 * camera, and the distance between two points.
 */
using UnityEngine;

namespace Utils
{
    public static class VectorExtensions
    {
        public static Vector3 WorldPoint(this Vector3 screenPoint, Camera camera)
        {
            return camera.ScreenToWorldPoint(screenPoint);
        }

        public static float Length(this Vector3 from, Vector3 to)
        {
            return Vector3.Distance(from, to);
        }
    }
}
