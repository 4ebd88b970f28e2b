/*
 * Each frame switches a sprite renderer between an on and an off sprite, depending on whether the
 * provider's value passes the threshold.
 */
namespace Cola.Components
{
    using UnityEngine;

    public class StateSprite : MonoBehaviour
    {
        [SerializeField] private AbstractValue _provider;
        [SerializeField] private SpriteRenderer _renderer;
        [SerializeField] private Threshold _threshold;
        [Header("Signal states")]
        [SerializeField] private Sprite _on;
        [SerializeField] private Sprite _off;

        private void Update()
        {
            if (_threshold.In(_provider.Value))
            {
                // A swap happens only away from the opposite state's sprite, so if the renderer
                // shows some third sprite it is left unchanged in both branches.
                if (_renderer.sprite == _off)
                {
                    _renderer.sprite = _on;
                }
            }
            else
            {
                if (_renderer.sprite == _on)
                {
                    _renderer.sprite = _off;
                }
            }
        }
    }
}
