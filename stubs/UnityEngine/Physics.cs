// Stand-in for the Unity engine: 2D box colliders tested by point, 3D colliders and rays that hit nothing, UI event system types.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public virtual bool OverlapPoint(Vector2 point) => false;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
        public Vector2 offset { get; set; }

        public override bool OverlapPoint(Vector2 point)
        {
            if (!enabled || !gameObject.activeInHierarchy)
                return false;
            var local = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
            return Mathf.Abs(local.x - offset.x) <= size.x / 2f && Mathf.Abs(local.y - offset.y) <= size.y / 2f;
        }

        public override string DescribeForScreen()
        {
            var centre = transform.TransformPoint(new Vector3(offset.x, offset.y, 0f));
            var scale = transform.lossyScale;
            return "box (" + SpriteRenderer.Format(centre.x) + "," + SpriteRenderer.Format(centre.y) + " "
                + SpriteRenderer.Format(Mathf.Abs(size.x * scale.x)) + "×" + SpriteRenderer.Format(Mathf.Abs(size.y * scale.y)) + ")"
                + (enabled ? "" : " disabled");
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Transform transform;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = new Vector2();
            if (rect == null)
                return false;
            var world = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            if (cam != null)
                world = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z - cam.transform.position.z));
            var local = rect.InverseTransformPoint(world);
            localPoint = new Vector2(local.x, local.y);
            return true;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        private void OnEnable() => current = this;

        private void OnDisable()
        {
            if (current == this)
                current = null;
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) => raycastResults.Clear();
    }
}
