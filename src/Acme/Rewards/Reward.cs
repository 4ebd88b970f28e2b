/*
 * Plain reward data made of a RewardType kind and a float amount, exposed through IReward.
 */
namespace Acme.Rewards
{
	public class Reward : IReward
	{
		public RewardType Kind;
		public float Amount;
	}
}
