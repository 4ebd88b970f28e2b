/*
 * Nine reward kinds, all named as coin variants, numbered implicitly from 0 in order.
 */
using UnityEngine;

namespace Acme.Rewards
{
    public enum RewardType
    {
        Coins,
        CoinsMedium,
        CoinsLarge,
        CoinsLarge1,
        CoinsLarge2,
        CoinsLarge3,
        CoinsLarge4,
        CoinsLarge5,
        CoinsLarge6,
    }
}
