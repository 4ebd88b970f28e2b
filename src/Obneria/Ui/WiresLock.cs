/*
 * Wire lock view with four colours, each with a hole, an off wire, an on wire and a selection
 * highlight. Listen routes hole and off-wire clicks to caller callbacks with the colour, and
 * background clicks to back. The caller then drives the visuals. SelectWire highlights one colour,
 * EnableWire swaps a colour's off wire for its on wire, and ResetWires restores every off wire.
 */
using System;
using Acme.Gui;
using Acme.Utils;
using Helpers;
using Obneria.Ux;
using UnityEngine;
using Widgets;

namespace Obneria.Ui
{
	public class WiresLock : Prefab
	{
		[SerializeField]
		private GameObject _background;

		[SerializeField, Header("Holes")]
		private GameObject _redHole;
		[SerializeField]
		private GameObject _blueHole;
		[SerializeField]
		private GameObject _greenHole;
		[SerializeField]
		private GameObject _yellowHole;

		[SerializeField, Header("Off Wires")]
		private GameObject _redWire;
		[SerializeField]
		private GameObject _blueWire;
		[SerializeField]
		private GameObject _greenWire;
		[SerializeField]
		private GameObject _yellowWire;

		[SerializeField, Header("On Wires")]
		private GameObject _redWireOn;
		[SerializeField]
		private GameObject _blueWireOn;
		[SerializeField]
		private GameObject _greenWireOn;
		[SerializeField]
		private GameObject _yellowWireOn;

		[SerializeField, Header("Select Wires")]
		private GameObject _redWireSelect;
		[SerializeField]
		private GameObject _blueWireSelect;
		[SerializeField]
		private GameObject _greenWireSelect;
		[SerializeField]
		private GameObject _yellowWireSelect;

		public void Listen(Action<WireColor> onHole, Action<WireColor> onWire,  Action onBack)
		{
			// Each hole passes its own colour, so one callback serves all four holes.
			_redHole.ListenClick(onHole, WireColor.Red);
			_blueHole.ListenClick(onHole, WireColor.Blue);
			_greenHole.ListenClick(onHole, WireColor.Green);
			_yellowHole.ListenClick(onHole, WireColor.Yellow);

			_redWire.ListenClick(onWire, WireColor.Red);
			_blueWire.ListenClick(onWire, WireColor.Blue);
			_greenWire.ListenClick(onWire, WireColor.Green);
			_yellowWire.ListenClick(onWire, WireColor.Yellow);

			_background.ListenClick(onBack);
		}

		public override void Unlisten()
		{
			_redHole.UnlistenClick();
			_blueHole.UnlistenClick();
			_greenHole.UnlistenClick();
			_yellowHole.UnlistenClick();

			_redWire.UnlistenClick();
			_blueWire.UnlistenClick();
			_greenWire.UnlistenClick();
			_yellowWire.UnlistenClick();

			_background.UnlistenClick();
		}

		/// <summary>
		/// Marks a colour as connected; None does nothing, and values outside the enum throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public void EnableWire(WireColor color)
		{
			switch (color)
			{
				case WireColor.Red:
					// The highlight is hidden too, so the selection does not linger on a connected
					// wire.
					_redWire.Deactivate();
					_redWireOn.Activate();
					_redWireSelect.Deactivate();
					break;
				case WireColor.Blue:
					_blueWire.Deactivate();
					_blueWireOn.Activate();
					_blueWireSelect.Deactivate();
					break;
				case WireColor.Green:
					_greenWire.Deactivate();
					_greenWireOn.Activate();
					_greenWireSelect.Deactivate();
					break;
				case WireColor.Yellow:
					_yellowWire.Deactivate();
					_yellowWireOn.Activate();
					_yellowWireSelect.Deactivate();
					break;
				case WireColor.None:
					break;
				default:
					throw new ArgumentOutOfRangeException("color", color, null);
			}
		}

		/// <summary>
		/// Selection highlights are not cleared here; only EnableWire or selecting another colour
		/// hides them.
		/// </summary>
		public void ResetWires()
		{
			// Each colour's off wire returns and its on wire hides, undoing EnableWire.
			_redWire.Activate();
			_redWireOn.Deactivate();

			_blueWire.Activate();
			_blueWireOn.Deactivate();

			_greenWire.Activate();
			_greenWireOn.Deactivate();

			_yellowWire.Activate();
			_yellowWireOn.Deactivate();
		}

		/// <summary>
		/// After a colour is chosen, exactly one highlight stays active. None leaves the current
		/// highlights unchanged, and undefined values throw.
		/// </summary>
		public void SelectWire(WireColor color)
		{
			switch (color)
			{
				case WireColor.Red:
					//Activate and deactivate wires to show animation for selecting wire
					_redWireSelect.Activate();
					_blueWireSelect.Deactivate();
					_greenWireSelect.Deactivate();
					_yellowWireSelect.Deactivate();
					Debug.Log("Red");
					break;
				case WireColor.Blue:
					_blueWireSelect.Activate();
					_greenWireSelect.Deactivate();
					_yellowWireSelect.Deactivate();
					_redWireSelect.Deactivate();
					Debug.Log("Blue");
					break;
				case WireColor.Green:
					_greenWireSelect.Activate();
					_blueWireSelect.Deactivate();
					_yellowWireSelect.Deactivate();
					_redWireSelect.Deactivate();
					Debug.Log("green");
					break;
				case WireColor.Yellow:
					_yellowWireSelect.Activate();
					_blueWireSelect.Deactivate();
					_redWireSelect.Deactivate();
					_greenWireSelect.Deactivate();
					Debug.Log("Yellow");
					break;
				case WireColor.None:
					break;
				default:
					throw new ArgumentOutOfRangeException("color", color, null);
			}
		}

		/// <summary>
		/// None is 0, so a default-initialised WireColor reads as None.
		/// </summary>
		public enum WireColor
		{
			None = 0,
			Red = 1,
			Blue = 2,
			Green = 3,
			Yellow = 4
		}
	}
}
