using Abandoned;
using Acme.Advertise;
using Acme.Currency;
using Acme.Cloud;
using Acme.Currency.Signals;
using Acme.Data;
using Acme.Gui.Signals;
using Acme.Rewards;
using Acme.Signals;
using Acme.Utils;

using Hundred;

using UnityEngine;
using Hundred.Components;
using Hundred.Data;
using Sirenix.Utilities;
using Zenject;
using Component = Hundred.Data.Component;

namespace Lickster
{
    /// <summary>
    /// Top-level screens of the game.
    /// </summary>
    public enum GameState
    {
        Menu,
        Name,
        Game,
        Over,
        Shop,
    }
}
