/*
 * Gives slot-indexed operations on a shared Container: putting or removing a thing at one slot,
 * swapping or merging a slot with another cell, and selection. Each method checks the index with
 * Check and changes the cell. It then calls Container.Fire so listeners can react; most failed
 * checks return false before any Fire.
 */
using UnityEngine;
using Zenject;

namespace Backpack
{
	public class CellContainer : ContainerManager
	{
		[Inject]
		public CellContainer(Container container, Items database)
			: base(container, database) { }

		public bool Put(int index, ThingType thing, int count = 1)
		{
			if (!Check(index) || thing == Item.None || count < 1)
			{
				return false;
			}

			var cell = Container.Cells[index];

			// A slot accepts the thing only when it is empty or already holds that type. A
			// stackable item may grow up to StackSize: with a size of 10, 7 plus 3 fits but 7 plus
			// 4 is refused.
			if (cell.IsEmpty() || cell.Thing.Is(thing))
			{
				var item = _database.Get(thing);

				if (item.Parametres.Stackable)
				{
					if (cell.Quantity + count <= item.Parametres.StackSize)
					{
						cell.Put(item, count);
						Container.Fire();

						return true;
					}
				}
				else if (cell.IsEmpty() && count == 1)
				{
					// A non-stackable item goes only into an empty cell, one unit at a time.
					cell.Put(item, count);
					Container.Fire();

					return true;
				}
			}
			return false;
		}

		public bool Remove(int index, ThingType thing, int count = 1)
		{
			if (!Check(index) || thing == Item.None || count < 1)
			{
				return false;
			}

			var cell = Container.Cells[index];

			if (cell.IsEmpty() || !cell.Thing.Is(thing))
			{
				return false;
			}

			cell.Remove(count);
			Container.Fire();

			return true;
		}

		public bool Swap(int index, Cell other)
		{
			if (!Check(index) || Container.Cells[index] == other)
			{
				return false;
			}
			Container.Cells[index].Swap(other);
			Container.Fire();

			return true;
		}

		public bool SwapOrCombine(int index, Cell other)
		{
			if (!Check(index))
			{
				return false;
			}

			var cell = Container.Cells[index];

			if (cell == other)
			{
				return false;
			}

			// Stacks merge only when both cells are filled with the same stackable type; any other
			// case, including an empty cell, swaps them. With a size of 10, dropping 6 on 7 moves
			// 3 and leaves 3 in the source.
			if (cell.Thing != null && other.Thing != null && other.Thing.Parametres.Stackable && other.Thing.Is(cell.Thing.Uid))
			{
				if (other.Quantity + cell.Quantity <= cell.Thing.Parametres.StackSize)
				{
					cell.Add(other.Quantity);
					other.Reset();
				}
				else
				{
					var count = Mathf.Min(other.Thing.Parametres.StackSize - cell.Quantity, other.Quantity);

					if (count > 0)
					{
						cell.Add(count);
						other.Remove(count);
					}
				}
				Container.Fire();

				return true;
			}
			Container.Cells[index].Swap(other);
			Container.Fire();

			return true;
		}

		public void Select(int index)
		{
			if (Check(index))
			{
				Container.Cells[index].Selected = true;
				Container.Fire();
			}
		}

		public void Deselect(int index)
		{
			if (Check(index))
			{
				Container.Cells[index].Selected = false;
			}
			// Fires even when the index is out of range, unlike Select.
			Container.Fire();
		}

		private bool Check(int index)
		{
			return index > -1 && index < Container.Length;
		}
	}
}
