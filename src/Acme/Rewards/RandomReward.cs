/*
 * A reward that also carries a serialized integer Chance alongside its kind and amount.
 */
using System;
using UnityEngine;

namespace Acme.Rewards
{
	[Serializable]
	public class RandomReward : Reward
	{
		public int Chance;
	}
}
