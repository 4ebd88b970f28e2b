/*
 * Declares the pick-up signal, which carries a thing and a world position, and the use signal,
 * which carries no data.
 */
using UnityEngine;
using Zenject;

namespace Backpack
{
	public static class Signals
	{
		public class OnPickUp : Signal<ThingType, Vector3, Signals.OnPickUp> { }
		public class OnUse : Signal<Signals.OnUse> { }
	}
}
