/*
 * Five game states, numbered 0 to 4 in declared order, from Menu to Shop.
 */
using Abandoned;
using Acme.Advertise;
using Acme.Cloud;
using Acme.Rewards;
using Acme.Utils;

using Hundred;

using UnityEngine;
using Zenject;

namespace Lickster
{
    public enum GameState
    {
        Menu,
        Name,
        Game,
        Over,
        Shop,
    }
}
