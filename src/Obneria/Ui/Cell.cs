/*
 * Displays one Backpack.Cell. Set binds a slot and its index, and Update then mirrors that slot
 * every frame. While the slot is empty, the button, icon and mark are hidden. Otherwise the item's
 * sprite is shown at native size clamped to 120, with the mark visible while the slot is selected.
 * A click reports the index given in Set.
 */
using System;
using Backpack;
using UnityEngine;
using Widgets;

namespace Obneria.Ui
{
    public class Cell : MonoBehaviour
    {
        [SerializeField] private UISprite _mark;
        [SerializeField] private UISprite _icon;
        [SerializeField] private PushButton _button;

        private Backpack.Cell _cell;
        [SerializeField] private Action<int> _onClick;
        private int _id;

        public void Listen(Action<int> onClick)
        {
            // Set should be called first, or clicks report index 0.
            _onClick = onClick;
            _button.Listen(Click);
        }

        private void Click()
        {
            _onClick(_id);
        }

        public void Unlisten()
        {
            _button.Unlisten();
        }

        public void Set(int index, Backpack.Cell cell)
        {
            _id   = index;
            _cell = cell;
        }

        public void SetComponentsActive(bool state)
        {
            _button.gameObject.SetActive(state);
            _icon.gameObject.SetActive(state);
            _mark.gameObject.SetActive(state);
        }

        private void ResizeIcon()
        {
            // aspectRatio is width over height, e.g. 2 for 240 by 120.
            var ratio = _icon.aspectRatio;
            
            // Height is checked first, for sprites no wider than tall; a wider one that is too big
            // is scaled by width, so neither side exceeds 120.
            if (_icon.height > 120 && ratio <= 1)
            {
                _icon.width = (int) (120 * ratio);
                _icon.height = 120;
                // The rect starts at minus half of each side, which centers the icon on its local
                // origin.
                _icon.SetRect(
                    -(_icon.width / 2),
                    -(_icon.height / 2),
                    _icon.width,
                    _icon.height);
            }
            else if (_icon.width > 120)
            {
                // For 240 by 120, ratio 2: the height is not over 120, so the width becomes 120
                // and the height 60.
                _icon.width = 120;
                _icon.height = (int) (120 / ratio);
                _icon.SetRect(
                    -(_icon.width / 2),
                    -(_icon.height / 2),
                    _icon.width,
                    _icon.height);
            }
            else
            {
                _icon.SetRect(
                    -(_icon.width / 2),
                    -(_icon.height / 2),
                    _icon.width,
                    _icon.height);
            }
        }

        private void Update()
        {
            // Nothing happens until Set has bound a slot.
            if (_cell != null)
            {
                if (_cell.IsEmpty())
                {
                    SetComponentsActive(false);
                }
                else
                {
                    SetComponentsActive(true);
                    _icon.spriteName = _cell.Thing.Icon;
                    _icon.color = new Color(1, 1, 1, 1);
                    // Resets to the sprite's native size each frame, so ResizeIcon always starts
                    // from it.
                    _icon.MakePixelPerfect();
                    ResizeIcon();

                    // The mark is toggled only when its state differs from Selected.
                    var isActive = _mark.gameObject.activeInHierarchy;
                    if (_cell.Selected && !isActive)
                    {
                        _mark.gameObject.SetActive(true);
                    }
                    else if (!_cell.Selected && isActive)
                    {
                        _mark.gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
