// Stand-in for the Unity engine: 2D box colliders tested by point, 3D colliders and rays that hit nothing, UI event system types.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        /// <summary>
        /// In this stub the base collider never contains a point. In Unity, every collider shape
        /// tests its own geometry.
        /// </summary>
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
        /// <summary>
        /// In this stub every ray misses and hitInfo stays default. Unity tests the ray against the
        /// scene's 3D colliders.
        /// </summary>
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

    // Sends pointer down to the handlers on active RectTransforms under the pointer (world rect seen
    // through Camera.main), and pointer up to those that got the down; before other scripts update.
    [DefaultExecutionOrder(-1000)]
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }
        private readonly List<IPointerUpHandler> _pressed = new List<IPointerUpHandler>();

        private void Update()
        {
            var data = new PointerEventData(this) { position = Input.mousePosition };
            if (Input.GetMouseButtonDown(0))
                foreach (GameObject go in Engine.SceneObjects())
                    if (go.activeInHierarchy && go.transform is RectTransform rect && Under(rect, data.position))
                        foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>())
                        {
                            h.OnPointerDown(data);
                            if (h is IPointerUpHandler up) _pressed.Add(up);
                        }
            if (!Input.GetMouseButtonUp(0)) return;
            foreach (IPointerUpHandler h in _pressed.ToArray()) h.OnPointerUp(data);
            _pressed.Clear();
        }

        private static bool Under(RectTransform rect, Vector2 screen)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, screen, Camera.main, out Vector2 local);
            return Mathf.Abs(local.x) <= rect.sizeDelta.x / 2f && Mathf.Abs(local.y) <= rect.sizeDelta.y / 2f;
        }

        private void OnEnable() => current = this;

        private void OnDisable()
        {
            if (current == this)
                current = null;
        }

        /// <summary>
        /// In this stub the list is only cleared and never filled. Unity's RaycastAll adds the hits
        /// from every active raycaster, sorted.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) => raycastResults.Clear();
    }
}
