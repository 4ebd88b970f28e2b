/*
 * Game screen view. Listen wires the pause button, the tips button and every cell to caller
 * callbacks, and stores a tick action. Update runs that action each frame until Unlisten clears
 * it. Set fills each cell with its index and the matching container entry.
 */
using System;
using Acme.Gui;
using Backpack;
using Helpers;
using Obneria.Widgets;
using UnityEngine;
using Widgets;

namespace Obneria.Ui
{
	public class Game : Prefab
	{
		[SerializeField]
		private PushButton _pause;
		[SerializeField]
		private PushButton _tips;
		[SerializeField]
		private UISprite _fade;
		[SerializeField]
		private Cell[] _cells;

		private Action _tick;

		public void Listen(Action onPause, Action onTips, Action<int> onCell, Action tick)
		{
			_pause.Listen(onPause);
			_tips.Listen(onTips);
			_tick = tick;

			foreach (var cell in _cells)
			{
				cell.Listen(onCell);
			}
		}

		public override void Unlisten()
		{
			_tick = null;

			_pause.Unlisten();
			_tips.Unlisten();

			foreach (var cell in _cells)
			{
				cell.Unlisten();
			}
		}

		public void Set(Container container)
		{
			// The loop follows the view's cells, so container.Cells must hold at least as many
			// entries as _cells.
			for (var index = 0; index < _cells.Length; index++)
			{
				_cells[index].Set(index, container.Cells[index]);
			}
		}

		public void DeactivateFade()
		{
			_fade.Deactivate();
		}

		private void Update()
		{
			if (_tick != null)
			{
				_tick();
			}
		}
	}
}
