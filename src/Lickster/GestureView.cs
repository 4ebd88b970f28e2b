/*
 * Routes a judged gesture to one of two animations, good or bad, each played at the angle the
 * caller gives.
 */
using UnityEngine;

namespace Lickster
{
    public class GestureView : MonoBehaviour
    {
        [SerializeField]    GestureAnimation    _good;
        [SerializeField]    GestureAnimation    _bad;

        public void Good(float angle)
        {
            _good.Play(angle);
        }

        public void Bad(float angle)
        {
            _bad.Play(angle);
        }
    }
}
