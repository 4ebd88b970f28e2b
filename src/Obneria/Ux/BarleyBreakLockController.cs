/*
 * Controller for a 4×4 sliding-tile puzzle. _locations maps each slot to a tile number, with 15 as
 * the gap. The board is solved when every slot holds its own index. A tapped tile moves into an
 * adjacent gap, the view redraws from the array, and a win unlocks the current trigger and fires
 * back.
 */
using Acme.Gui;
using Obneria.Components;
using Obneria.Components.Interfaces;
using Obneria.Signals;
using Obneria.Ui;
using UnityEngine;

namespace Obneria.Ux
{
	public class BarleyBreakLockController : UxManager, IPuzzle
	{
		private BarleyBreakLock _view;
		private NavigationSignal.OnBack _onBack;
		private QuestSignal.OpenLock _onOpen;
		private QuestSignal.GetLock _getLock;
		private QuestSignal.LevelStart _levelStart;
		
		private LockTrigger _lock;

		private int[] _locations;

		/// <summary>
		/// Slot 0 holds the gap; tiles 0, 1, 2 are shifted right and tiles 3, 7, 11 shifted down,
		/// so six moves solve it.
		/// </summary>
		private readonly int[] START_LOCATIONS =
		{
			15, 0,  1,  2,
			4,  5,  6,  3,
			8,  9,  10, 7,
			12, 13, 14, 11
		};


		public BarleyBreakLockController(BarleyBreakLock view, NavigationSignal.OnBack onBack,
			QuestSignal.OpenLock onOpen, QuestSignal.GetLock getLock, QuestSignal.LevelStart levelStart)
			: base(view)
		{
			_view = view;
			_onBack = onBack;
			_onOpen = onOpen;
			_getLock = getLock;
			_levelStart = levelStart;
		}

		public void SwapCells(int from, int to)
		{
			// findEmptyCell returns -1 when no neighbour is the gap, so a tap on a non-adjacent
			// tile is ignored here.
			if (from < 0 || to < 0)
			{
				return;
			}
			
			var tmp = _locations[from];
			_locations[from] = _locations[to];
			_locations[to] = tmp;
			_view.SetPositonCells(_locations);
		}

		public override void Listen()
		{
			if (_lock == null)
			{
				_getLock.Fire(this);
			}

			_view.Listen(OnCells, _onBack.Fire);
			ResetPuzzle();
		}

		public void UnListen()
		{
			_view.Unlisten();
		}

		public void  OnCells(int numberCell)
		{
			D.Log("numbercell", numberCell);
			var emptyCell = findEmptyCell(numberCell);
			D.Log("empty=", emptyCell);
			SwapCells(findCellLocation(numberCell),emptyCell);
			if (IsWin())
			{				
				_lock.Unlock();		
				_onBack.Fire();
			}
		}

		private int findEmptyCell(int forNumber)
		{			
			// Checks left, right, up, then down, guarding columns with % 4 and rows with / 4.
			// Example: a tile at slot 5 with the gap at slot 1 fails the left and right checks,
			// and the up check returns 1.
			if (findCellLocation(forNumber) % 4 != 0 && _locations[findCellLocation(forNumber) -1] == 15)
			{
				return findCellLocation(forNumber) - 1;
			}

			if (findCellLocation(forNumber) % 4 != 3 && _locations[findCellLocation(forNumber) + 1] == 15)
			{
				return findCellLocation(forNumber) + 1;
			}

			if (findCellLocation(forNumber) / 4 != 0 && _locations[findCellLocation(forNumber) -4] == 15)
			{
				return findCellLocation(forNumber) - 4;
			}

			if (findCellLocation(forNumber)/ 4 != 3 &&  _locations[findCellLocation(forNumber) + 4] == 15)
			{
				return findCellLocation(forNumber) + 4;
			}

			return -1;
		}

		private int findCellLocation(int numberCell)
		{
			for (int i = 0; i < _locations.Length; i++)
			{
				if (_locations[i] == numberCell)
				{
					return i;
				}
			}
			return -1;
		}

		public bool IsWin()
		{
			for (int i = 0; i < _locations.Length; i++)
			{
				if (_locations[i] != i)
				{
					return false;
				}
			}
			return true;
		}

		public void ResetPuzzle()
		{
			_locations = new int[START_LOCATIONS.Length];
			for (int i = 0; i < START_LOCATIONS.Length; i++)
			{
				_locations[i] = START_LOCATIONS[i];
			}
			_view.SetPositonCells(_locations);
		}

		public void SetLock(LockTrigger trigger)
		{
			if (_lock == null)
			{
				_lock = trigger;
				D.Log("Reset");
				ResetPuzzle();
				return;
			}

			// A different trigger replaces the stored one without resetting the board.
			if (_lock.Uid != trigger.Uid)
			{
				_lock = trigger;
			}
		}
	}
}
