// Stand-in for the Unity engine: Renderer, SpriteRenderer and the UI Image (state only, nothing is drawn).
using System.Globalization;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        public override string DescribeForScreen()
        {
            var p = transform.position;
            var text = (sprite != null ? sprite.name : "no sprite") + " at (" + Format(p.x) + "," + Format(p.y) + ")";
            if (color.a < 1f)
                text += " alpha " + Format(color.a);
            return enabled ? text : text + " disabled";
        }

        internal static string Format(float value) => value.ToString("0.00", CultureInfo.InvariantCulture);
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Holds only sprite and color; Unity's Image derives from Graphic and draws them.
    /// </summary>
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
}
