// Stand-in for the Unity engine: Input (one pointer set by the host, latched per frame), Screen and the orthographic Camera.
namespace UnityEngine
{
    public static class Input
    {
        private static Vector3 _position;
        private static bool _pressed, _held, _down, _up;

        static Input()
        {
            Engine.FrameStart += () =>
            {
                _down = _pressed && !_held;
                _up = !_pressed && _held;
                _held = _pressed;
            };
            Engine.Resetting += () =>
            {
                _position = new Vector3();
                _pressed = _held = _down = _up = false;
            };
        }

        public static void SetPointer(Vector3 screenPosition, bool pressed)
        {
            _position = new Vector3(screenPosition.x, screenPosition.y, 0f);
            _pressed = pressed;
        }

        public static Vector3 mousePosition => _position;
        /// <summary>
        /// A held pointer counts as one touch in this stub. In Unity, mouse buttons do not add to
        /// the touch count.
        /// </summary>
        public static int touchCount => _held ? 1 : 0;
        public static bool GetMouseButtonDown(int button) => button == 0 && _down;
        public static bool GetMouseButtonUp(int button) => button == 0 && _up;
        public static bool GetMouseButton(int button) => button == 0 && _held;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        static Screen()
        {
            Engine.Resetting += () => SetResolution(1080, 1920, true);
        }

        /// <summary>
        /// The fullscreen argument is ignored here. Unity uses it to set the window mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 9.6f;
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>
        /// This stub takes the first enabled camera on an active scene object. Unity takes the
        /// first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.SceneObjects())
                {
                    if (!go.activeInHierarchy)
                        continue;
                    var camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled)
                        return camera;
                }
                return null;
            }
        }

        private float UnitsPerPixel => 2f * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var k = UnitsPerPixel;
            var local = new Vector3((position.x - Screen.width / 2f) * k, (position.y - Screen.height / 2f) * k, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var k = UnitsPerPixel;
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x / k + Screen.width / 2f, local.y / k + Screen.height / 2f, local.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.rotation * Vector3.forward);
        }
    }
}
