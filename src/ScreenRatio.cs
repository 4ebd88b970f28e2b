/*
 * Sizes this UI image as its sprite's pixel size times a factor tied to screen width, which keeps
 * the sprite's aspect ratio; the factor is recomputed every frame, but sizeDelta is written only
 * when the factor changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenRatio : MonoBehaviour
{
    /// <summary>
    /// Starts at -1, which a computed scale can never equal, so the first Update always writes a
    /// size.
    /// </summary>
    private float    _scale = -1;
	private RectTransform _anchor;
	private Image _image;
	private Vector2 _size;

    private void Start ()
	{
		_anchor = GetComponent<RectTransform>();
		_image = GetComponent<Image> ();
		_size = new Vector2(Mathf.Abs(_image.sprite.rect.width), Mathf.Abs(_image.sprite.rect.height));
    }

    private void Update ()
    {
		// Example: a 1760-pixel-wide screen and a 500-wide sprite give 1760 / 500 / 1.76 × 0.95 =
		// 1.9.
		float scale = (((Screen.width / _size.x))/1.76f)*0.95f;

		if (scale != _scale)
        {
			_anchor.sizeDelta = _size * scale;
			_scale = scale;
        }
    }
}
