/*
 * Runs a timed crafting queue, advanced by Tick. Each time more than Rate units pass, the head
 * product puts its recipe result into the stack container and its Amount drops by one. At zero,
 * the next product becomes head. Enqueue takes no ingredients; Dequeue returns them scaled by the
 * remaining Amount, which is zero once a product is finished.
 */
using System;
using System.Collections.Generic;
using Zenject;

namespace Backpack
{
	public class CraftingQueue : ITickable
	{
		public class Product
		{
			public long Timestamp;
			public int Amount;

			public readonly Recipe Recipe;

			public Product(Recipe recipe, int amount)
			{
				Recipe = recipe;
				Amount = amount;
			}
		}

		private long _time;

		private readonly StackContainer _container;

		/// <summary>
		/// Record when the current head started and its starting Amount, both used for Total.
		/// </summary>
		private long _first = -1;
		private long _amount = -1;

		public CraftingQueue.Product Current { get; private set; }
		
		public float Progress { get; private set; }

		public float Total { get; private set; }

		private readonly List<Product> _queue = new List<Product>();

		public CraftingQueue(StackContainer container)
		{
			_container = container;
		}

		public int Length
		{
			get { return _queue.Count; }
		}

		public void Enqueue(Recipe recipe, int amount)
		{
			_queue.Add(new Product(recipe, amount));
		}

		/// <summary>
		/// Cancelling a product returns all of its ingredients scaled by the remaining Amount; when
		/// it was the head, Pop then picks the next head, else the head's progress goes on.
		/// </summary>
		public void Dequeue(int index = 0)
		{
			if (index < _queue.Count)
			{
				var product = _queue[index];
				_queue.RemoveAt(index);

				foreach (var ingredient in product.Recipe.Ingredients)
				{
					_container.Put(ingredient.Thing, ingredient.Amount * product.Amount);
				}
			}
			if (index == 0)
			{
				Pop();
			}
		}

		private void Pop()
		{
			Current = _queue.Count > 0 ? _queue[0] : null;

			if (Current == null)
			{
				return;
			}

			_first = _time;
			// An Amount of 0 counts as 1, so the Total division stays finite.
			_amount = Current.Amount == 0 ? 1 : Current.Amount;

			Progress = 0;
		}

		public void Tick()
		{
			if (_queue.Count == 0)
			{
				return;
			}

			_time = GetTimestamp();

			if (Current == null)
			{
				Pop();
			}

			// A new head only gets its start stamp on this tick, so its timing starts from the
			// next one.
			if (Current.Timestamp == 0)
			{
				Current.Timestamp = _time;

				return;
			}

			if (_time - Current.Timestamp > Current.Recipe.Rate)
			{
				_container.Put(Current.Recipe.Result.Thing, Current.Recipe.Result.Amount);
				Current.Amount--;

				if (Current.Amount > 0)
				{
					Current.Timestamp = _time;
				}
				else
				{
					Dequeue(0);
				}
			}
			else
			{
				Progress = (float) (_time - Current.Timestamp) / Current.Recipe.Rate;
				// Example with Rate 50 and Amount 4: 100 units after _first gives 100/200 = 0.5. A
				// single product reports 0.
				Total = _amount == 1 ? 0 : (float) (_time - _first) / (Current.Recipe.Rate * _amount);
			}
		}

		public long GetTimestamp()
		{
			// FileTime counts 100 ns ticks, so dividing by 100000 gives 10 ms units; a Rate of 50
			// is half a second.
			return DateTime.UtcNow.ToFileTimeUtc() / 100000;
		}
	}
}
