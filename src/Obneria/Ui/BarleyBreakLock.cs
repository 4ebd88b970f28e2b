/*
 * A cell lock view: SetPositonCells places cells from an array, each click reports the cell's
 * index, and getNumberFromCell reads a cell's number.
 */
using UnityEngine;
using Acme.Gui;
using System;
using Widgets.Buttons;
using Acme.Utils;

namespace Obneria.Ui
{
	public class BarleyBreakLock : Prefab
	{

		[SerializeField] private GameObject           _background;
		[SerializeField] private ButtonBarleyBreak[]  _cells;

		public void SetPositonCells(int[] locations)
		{
			for (var idx = 0; idx < _cells.Length; idx++)
			{
				// locations[idx] picks the cell for slot idx, e.g. {2, 0, 1} gives cell 2 slot 0
				// and cell 0 slot 1.
				_cells[locations[idx]].SetPosition(idx);
			}
		}

		public void Listen(Action<int> onCells, Action onBack)
		{
			int idx = 0;
			foreach (var cell in _cells)
			{
				cell.Listen(onCells, idx);
				idx++;
			}
			UIEventListenerHelper.ListenClick(_background, onBack);
		}

		public int getNumberFromCell(int clickCell)
		{
			return _cells[clickCell].GetNumber();
		}

		/// <summary>
		/// Removes the cell clicks and the background click.
		/// </summary>
		public override void Unlisten()
		{
			foreach (var cell in _cells)
			{
				cell.Unlisten();
			}
			UIEventListenerHelper.UnlistenClick(_background);
		}
	}
}
