/*
 * Callback contract that receives a 2D position while dragging.
 */
using UnityEngine;

namespace Cola
{
    public interface IOnDragging
    {
        void OnDragging(Vector2 position);
    }
}
