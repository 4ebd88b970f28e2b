/*
 * Describes one item type as authored in data. After Unity deserializes it, the stored string id
 * is wrapped into the ThingType Uid that all comparisons use.
 */
using System;
using UnityEngine;

namespace Backpack
{
	[Serializable]
	public class Item : ISerializationCallbackReceiver
	{
		[SerializeField]
        private string _uid;
		public ThingType Uid { get; private set; }

		/// <summary>
		/// Shared value that the containers treat as no item.
		/// </summary>
		public static ThingType None = new ThingType("null");

		public ThingClass Kind;
		public ThingUse Use;
		public ThingUse UseSecondary;
		public string Icon;
		public string ItemForBuild;
		public bool Infinity;

		public Parametres Parametres;
        
		public bool Is(ThingType thingType)
		{
			return Uid.Equals(thingType);
		}

		public void OnBeforeSerialize()
		{ }

		public void OnAfterDeserialize()
		{
			Uid = new ThingType(_uid);
		}
    }
}
