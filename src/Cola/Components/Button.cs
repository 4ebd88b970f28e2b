/*
 * Interactable with three modes. Click sets Value to 1 and drops it back to 0 a few frames later.
 * Push latches at 1. Toggle flips between 0 and 1.
 */
using UnityEngine;

namespace Cola.Components
{
	public class Button : AbstractInteractable
    {
		[SerializeField]
		private ButtonType _kind;

		private bool _pressed;
		private int _tick;

		public override void Interact()
		{
			switch (_kind)
			{
				case ButtonType.Click:
					_tick = 2;
					Value = 1;
					break;
				case ButtonType.Push:
					if (Value == 0)
					{
						Value = 1;
					}
					break;
				case ButtonType.Toggle:
					_pressed = !_pressed;
					Value = _pressed ? 1 : 0;
					break;
			}
		}

		private void Update()
		{
			// With _tick set to 2, two Updates count it down and the third resets Value to 0.
			if (_tick == 0 && _kind == ButtonType.Click && Value == 1)
			{
				Value = 0;
			}
			else
			{
				_tick -= 1;
			}
		}

		private double _value;
		public override double Value
		{
			get { return _value; }
			set { _value = value; }
		}
	}
}
