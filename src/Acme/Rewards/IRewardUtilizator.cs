/*
 * Contract that consumes one reward at a time.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Acme.Rewards
{
    public interface IRewardUtilizator
    {
        void Utilize(IReward reward);
    }
}
