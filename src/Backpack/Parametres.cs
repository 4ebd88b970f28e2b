/*
 * Per-item settings with defaults: stackable up to 10 per cell, reliability 1 and a weight of 0.1.
 */
using System;

namespace Backpack
{
	[Serializable]
	public class Parametres
	{
		public bool Stackable = true;
		public int StackSize = 10;
		public float Reliability = 1;
		public float Weight = 0.1f;
		public bool Flammable;
		public bool Edible;
	}
}
