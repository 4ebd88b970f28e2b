/*
 * Keeps a fixed-size array of cells under a string id and notifies registered callbacks when Fire
 * is called. It persists the cells as JSON in PlayerPrefs under a key built from that id. Managers
 * change Cells and then call Fire. Load replaces the array as a whole, so any Cell references
 * taken earlier stop pointing into the container.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Backpack
{
	[Serializable]
	public class Container
	{
		[Serializable]
		public class Settings
		{
			public string Uid;
			public int Size;
		}

		public readonly string Uid;
		public Cell[] Cells;

		private readonly string _saveKey;
		/// <summary>
		/// Load reads this default as nothing saved and keeps the current cells.
		/// </summary>
		private const string Empty = "{}";

		private readonly List<Action> _listeners = new List<Action>();

		/// <summary>
		/// Gets the selected cell. Returns null if there is no.
		/// </summary>
		public Cell Selected
		{
			get
			{
				// If several cells are flagged, the first one in index order is returned.
				for (int i = 0, length = Cells.Length; i < length; i++)
				{
					if (Cells[i].Selected)
					{
						return Cells[i];
					}
				}
				return null;
			}
		}

		public int Length
		{
			get { return Cells.Length; }
		}

		public Container(Settings settings)
		{
			Uid = settings.Uid;
			_saveKey = "Container[" + settings.Uid + "].Data";
			Cells = new Cell[settings.Size];

			for (int i = 0, length = settings.Size; i < length; i++)
			{
				Cells[i] = new Cell();
			}
		}

		public Cell Find(ThingType kind)
		{
			for (int i = 0, length = Cells.Length; i < length; i++)
			{
				if (Cells[i].Thing != null && Cells[i].Thing.Uid == kind)
				{
					return Cells[i];
				}
			}
			return null;
		}

		public void Clear()
		{
			for (int i = 0, length = Cells.Length; i < length; i++)
			{
				Cells[i].Reset();
			}
		}

		public void Listen(Action callback)
		{
			// A duplicate registration is ignored, so one callback runs once per Fire.
			if (!_listeners.Contains(callback))
			{
				_listeners.Add(callback);
			}
		}

		public void Unlisten(Action callback)
		{
			if (_listeners.Contains(callback))
			{
				_listeners.Remove(callback);
			}
		}

		public void Fire()
		{
			foreach (var callback in _listeners)
			{
				callback();
			}
		}

		public void Load()
		{
			var json = PlayerPrefs.GetString(_saveKey, Empty);

			if (json != Empty)
			{
				var container = JsonUtility.FromJson<Container>(json);
				Cells = container.Cells;
				// The serializer writes an empty cell's null item as a blank one; such cells are empty again.
				foreach (var cell in Cells)
				{
					if (cell.Quantity == 0)
					{
						cell.Reset();
					}
				}
			}
		}

		public void Save()
		{
			// JsonUtility writes the serializable fields, which include the Cells array, and Load
			// reads only Cells back from it.
			var json = JsonUtility.ToJson(this, true);
			PlayerPrefs.SetString(_saveKey, json);
			PlayerPrefs.Save();
		}
	}
}
