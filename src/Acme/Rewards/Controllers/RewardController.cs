/*
 * Fronts the reward flow. The stopwatch supplies the remaining wait and the ready flag, and the
 * magic object produces the rewards on offer. Using a reward hands it to the utilizator and then
 * resets the stopwatch with its default delay.
 */
using Acme.Trade;
using Zenject;

namespace Acme.Rewards.Controllers
{
	public class RewardController
	{
		private readonly RewardStopwatch _stopwatch;
		private readonly IRewardUtilizator _utilizator;
		private readonly IRewardMagic _magic;

		[Inject]
		public RewardController(RewardStopwatch stopwatch,
		                        IRewardUtilizator utilizator, 
								IRewardMagic magic)
		{
			_stopwatch = stopwatch;
			_utilizator = utilizator;
			_magic = magic;
		}
		
		public long Delay
		{
			get { return _stopwatch.Delay; }
		}

		public bool IsDone
		{
			get { return _stopwatch.IsDone; }
		}

		public IReward[] GetRewards()
		{
			return _magic.Trick();
		}

		public void Utilize(IReward reward)
		{
			_utilizator.Utilize(reward);
			_stopwatch.Reset();
		}
	}
}
