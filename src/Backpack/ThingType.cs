/*
 * Value type naming a thing by its string id. Equals, Is and == all compare the raw strings, so
 * two ids match only when their text is identical.
 */
using System;
using UnityEngine;

namespace Backpack
{
	[Serializable]
	public struct ThingType
	{
		[SerializeField]
		private string _uid;
		public string Uid { get { return _uid; } }

		public ThingType(string value)
		{
			_uid = value;
		}

		public bool Equals(ThingType other)
		{
			return Is(other);
		}

		public bool Is(ThingType other)
		{
			return _uid == other._uid;
		}

		public override string ToString()
		{
			return _uid;
		}

		public static bool operator == (ThingType a, ThingType b)
		{
			return a.Is(b);
		}

		public static bool operator != (ThingType a, ThingType b)
		{
			return !(a == b);
		}
	}
}
