// Stand-in for NGUI: widgets that hold their state and describe it for the host's screen.
using System.Globalization;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] private Color _color = Color.white;
    [SerializeField] private int _width = 100;
    [SerializeField] private int _height = 100;

    public Color color { get => _color; set => _color = value; }

    public float alpha { get => _color.a; set => _color.a = value; }

    public int width { get => _width; set => _width = value; }

    public int height { get => _height; set => _height = value; }

    public float aspectRatio => (float)_width / _height;

    // The rect (x, y, width, height) in the parent's space; the widget's pivot is its centre.
    public void SetRect(float x, float y, float width, float height)
    {
        _width = Mathf.RoundToInt(width);
        _height = Mathf.RoundToInt(height);
        transform.localPosition = new Vector3(x + width * 0.5f, y + height * 0.5f, transform.localPosition.z);
    }

    public virtual void MakePixelPerfect() { }

    protected virtual string Shows() => null;

    public override string DescribeForScreen()
    {
        var shows = Shows();
        if (_color.a >= 1f) return shows;
        var faded = "alpha:" + _color.a.ToString("0.00", CultureInfo.InvariantCulture);
        return shows == null ? faded : shows + " " + faded;
    }
}

public class UISprite : UIWidget
{
    [SerializeField] private string _spriteName;

    public string spriteName { get => _spriteName; set => _spriteName = value; }

    // The atlas here is the Resources folder: an image named like the sprite gives the native size.
    public override void MakePixelPerfect()
    {
        var sprite = string.IsNullOrEmpty(_spriteName) ? null : Resources.Load<Sprite>(_spriteName);
        if (sprite == null) return;
        width = Mathf.RoundToInt(sprite.rect.width);
        height = Mathf.RoundToInt(sprite.rect.height);
    }

    protected override string Shows() => string.IsNullOrEmpty(_spriteName) ? null : "sprite:" + _spriteName;
}

public class UI2DSprite : UIWidget
{
}

public class UILabel : UIWidget
{
    [SerializeField] private string _text;

    public string text { get => _text; set => _text = value; }

    protected override string Shows() => "\"" + _text + "\"";
}
