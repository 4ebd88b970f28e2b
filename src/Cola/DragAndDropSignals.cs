/*
 * Bundles five callbacks that each take a 2D position: drag start, drag stop, click, drag and
 * drop.
 */
using System;
using UnityEngine;

namespace Cola
{

    public class DragAndDropSignals
    {
        /// <summary>
        /// All five fields are readonly, so the callbacks can only be set through the constructor;
        /// nothing here checks them for null.
        /// </summary>
        public readonly Action<Vector2> OnStartDrag;
        public readonly Action<Vector2> OnStopDrag;
        public readonly Action<Vector2> OnClick;
        public readonly Action<Vector2> OnDrag;
        public readonly Action<Vector2> OnDrop;

        public DragAndDropSignals(Action<Vector2> onStartDrag, Action<Vector2> onStopDrag, Action<Vector2> onClick, Action<Vector2> onDrag, Action<Vector2> onDrop)
        {
            OnStartDrag = onStartDrag;
            OnStopDrag = onStopDrag;
            OnClick = onClick;
            OnDrag = onDrag;
            OnDrop = onDrop;
        }
    }
}
