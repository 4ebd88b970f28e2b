/*
 * Holds one inventory slot: an item, how many of it there are and a selection flag, all serialized
 * so a container's cells can be saved as JSON. Put sets the item and then adds to the count.
 * Remove subtracts and resets the cell once the count reaches zero. Swap trades contents between
 * two cells and clears both selections.
 */
using System;
using UnityEngine;

namespace Backpack
{
	[Serializable]
	public class Cell
	{
		[SerializeField]
		private Item _thing;

		[SerializeField]
		private int _quantity;

		public bool Selected;

		public Item Thing { get { return _thing; } }

		public int Quantity { get { return _quantity; } }

		public void Put(Item item, int count = 1)
		{
			_thing = item;
			Add(count);
		}

		public bool Contains(ThingType thing)
		{
			return _thing != null && _thing.Uid == thing;
		}

		public bool IsEmpty()
		{
			return _thing == null;
		}

		public void Add(int count = 1)
		{
			if (count < 1)
			{
				throw new Exception("Count can't be smaller than 1");
			}
			_quantity += count;
		}

		public void Remove(int count)
		{
			// The sign is dropped, so Remove(-3) takes three units just like Remove(3).
			count = Mathf.Abs(count);
			_quantity -= count;

			if (_quantity == 0)
			{
				Reset();
			}
			else if (_quantity < 0)
			{
				// Too many asked: the quantity is put back before the throw, so the cell is unchanged.
				_quantity += count;
				throw new Exception(string.Format("Not enough of items" + Quantity + "/" + count));
			}
		}

		public void Reset()
		{
			_thing = null;
			_quantity = 0;
			Selected = false;
		}

		public void Swap(Cell other)
		{
			var thing = other._thing;
			var quantity = other._quantity;

			other._thing = _thing;
			other._quantity = _quantity;
			_thing = thing;
			_quantity = quantity;

			Selected = false;
			other.Selected = false;
		}
	}
}
