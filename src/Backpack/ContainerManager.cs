/*
 * Base for the container front-ends: it wraps one Container and the item database. It provides the
 * lookups, clearing, deselection and listener registration that the subclasses share.
 */
using System;
using Zenject;

namespace Backpack
{
	public abstract class ContainerManager
	{
		public readonly Container Container;

		protected readonly Items _database;

		[Inject]
		protected ContainerManager(Container container, Items database)
		{
			Container = container;
			_database = database;
		}

		public Cell Selected()
		{
			return Container.Selected;
		}

		public bool Contains(ThingType value)
		{
			if (value.Is(Item.None))
			{
				return false;
			}

			for (int i = 0, count = Container.Length; i < count; i++)
			{
				if (Container.Cells[i].Contains(value))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Resets every cell but calls no Fire, so listeners are not told.
		/// </summary>
		public void Clear()
		{
			Container.Clear();
		}

		public void Deselect()
		{
			// Only the first selected cell is unflagged, and no Fire follows.
			var selected = Container.Selected;

			if (selected != null)
			{
				selected.Selected = false;
			}
		}

		public void Listen(Action callback)
		{
			Container.Listen(callback);
		}

		public void Unlisten(Action callback)
		{
			Container.Unlisten(callback);
		}
	}
}
