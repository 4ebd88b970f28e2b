/*
 * Contract that produces an array of rewards in one call.
 */
using UnityEngine;

namespace Acme.Rewards
{
    public interface IRewardMagic
    {
        IReward[] Trick();
    }
}
