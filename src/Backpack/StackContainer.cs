/*
 * Treats a Container as a pooled inventory addressed by thing type rather than by slot. Put tops
 * up existing stacks and then fills empty cells. Remove draws from cells in index order, Count
 * sums every matching stack, and Select flags each cell holding a type. The mutating methods end
 * by firing the container's listeners.
 */
using System;
using Zenject;
using Random = UnityEngine.Random;

namespace Backpack
{
	public class StackContainer : ContainerManager
	{
		[Inject]
		public StackContainer(Container container, Items database)
			: base(container, database) { }

		public bool Put(ThingType value, int count = 1)
		{
			if (value.Is(Item.None) || count < 1)
			{
				return false;
			}
			var item = _database.Get(value);
			// The type must exist in the database, since Get returns null for unknown ids and its
			// parameters are read here.
			var size = item.Parametres.StackSize;

			// The room check up front, as in Remove, keeps a put that does not fit from changing any
			// cell: partial stacks of the type (stackable only) and empty cells count.
			var room = 0;
			for (int i = 0, length = Container.Length; i < length; i++)
			{
				var cell = Container.Cells[i];
				// With a size of 10, take cells holding 8 of the type, nothing, and another type:
				// room is 2 + 10 + 0 = 12, so a put of 13 fails.
				room += cell.IsEmpty() ? size : item.Parametres.Stackable && cell.Contains(value) ? Math.Max(size - cell.Quantity, 0) : 0;
			}
			if (room < count)
			{
				return false;
			}

			if (item.Parametres.Stackable)
			{
				for (int i = 0, length = Container.Length; i < length; i++)
				{
					var cell = Container.Cells[i];
					if (cell.Quantity >= size || !Container.Cells[i].Contains(value))
					{
						continue;
					}

					// fill if need less
					if (cell.Quantity + count <= size)
					{
						cell.Add(count);
						Container.Fire();

						return true;
					}
					// The stack is filled to size and the rest carries on: 8 of 10 with a count of
					// 5 adds 2 and leaves 3.
					var required = size - cell.Quantity;
					cell.Add(required);
					count -= required;
				}
			}

			for (int i = 0, length = Container.Length; i < length; i++)
			{
				if (Container.Cells[i].IsEmpty())
				{
					// Overflow fills whole empty cells; the room check above makes sure they suffice.
					if (count > size)
					{
						count -= size;

						D.Log("Count", size, count, Container.Cells[i].Quantity);
						// Filling whole cells does not fire; the single Fire comes when the last
						// part lands.
						Container.Cells[i].Put(item, size);
					}
					else
					{
						Container.Cells[i].Put(item, count);
						Container.Fire();

						return true;
					}
				}
			}

			return false;
		}

		public void Select(ThingType value)
		{
			D.Log("Select", "Thing:", value, "Selected:", Selected());

			var success = false;
			if (!value.Is(Item.None))
			{
				for (int i = 0, length = Container.Length; i < length; i++)
				{
					if (Container.Cells[i].Contains(value))
					{
						Container.Cells[i].Selected = true;
						success = true;
					}
					else
					{
						Container.Cells[i].Selected = false;
					}
				}
			}

			// For a type no cell holds, every cell has already been deselected when this throws,
			// and no Fire runs.
			if (!success)
			{
				throw new Exception(string.Format("No item of \"{0}\" kind in inventory!", value));
			}
			Container.Fire();
		}

		public int Count(ThingType value)
		{
			if (!value.Is(Item.None))
			{
				var count = 0;
				for (int i = 0, length = Container.Length; i < length; i++)
				{
					if (Container.Cells[i].Contains(value))
					{
						count += Container.Cells[i].Quantity;
					}
				}
				return count;
			}
			return 0;
		}

		public bool Remove(ThingType value)
		{
			if (value.Is(Item.None))
			{
				return false;
			}

			for (int i = 0, length = Container.Length; i < length; i++)
			{
				if (Container.Cells[i].Contains(value))
				{
					// Takes one unit from the first matching cell, then unflags the first selected
					// cell.
					Container.Cells[i].Remove(1);
					Deselect();
					Container.Fire();

					return true;
				}
			}
			return false;
		}

		public bool Remove(ThingType value, int count)
		{
			// The total is checked first, so nothing is removed unless all of it can be. For
			// example, cells of 3 and 5 with a count of 6 empty the first and leave 2 in the
			// second.
			if (value.Is(Item.None) || Count(value) < count)
			{
				return false;
			}

			for (int i = 0, length = Container.Length; i < length; i++)
			{
				var cell = Container.Cells[i];

				if (cell.Contains(value))
				{
					var quantity = cell.Quantity;

					if (quantity >= count)
					{
						cell.Remove(count);
						Container.Fire();

						return true;
					}
					// Emptying a cell resets it, which also clears its selection.
					cell.Remove(quantity);
					count -= quantity;
				}
			}
			Deselect();
			Container.Fire();

			return true;
		}

		/// <summary>
		/// Empties every occupied cell, clears the selection and fires the listeners.
		/// </summary>
		public void RemoveAll()
		{
			for (int i = 0, length = Container.Length; i < length; i++)
			{
				if (!Container.Cells[i].IsEmpty())
				{
					Container.Cells[i].Remove(Container.Cells[i].Quantity);
				}
				Deselect();
			}
			Container.Fire();
		}
	}
}
