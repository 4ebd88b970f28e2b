/*
 * Main menu view holding nine buttons; Listen attaches one callback to each, and Unlisten detaches
 * all of them.
 */
using System;
using Acme.Gui;
using Widgets;
using UnityEngine;

namespace Lickster.Ui
{
    public sealed class Menu : Prefab
    {
        [SerializeField]    Button          _play;
        [SerializeField]    Button          _settings;
        [SerializeField]    Button          _gift;
        [SerializeField]    Button          _mode;
        [SerializeField]    Button          _trophy;
        [SerializeField]    Button          _growth;
        [SerializeField]    Button          _rate;
        [SerializeField]    Button          _shop;
        [SerializeField]    Button          _share;

        /// <summary>
        /// All nine parameters share the type Action, so an argument in the wrong position still
        /// compiles and silently wires the wrong button. Callers must follow the order in which the
        /// buttons are listed above.
        /// </summary>
        public void Listen (
                Action  onPlay, 
                Action  onSettings,
                Action  onGift,
                Action  onMode,
                Action  onTrophy,
                Action  onGrowth,
                Action  onRate,
                Action  onShop,
                Action  onShare)
        {
            _play.Listen(onPlay);
            _settings.Listen(onSettings);
            _gift.Listen(onGift);
            _mode.Listen(onMode);
            _trophy.Listen(onTrophy);
            _growth.Listen(onGrowth);
            _rate.Listen(onRate);
            _shop.Listen(onShop);
            _share.Listen(onShare);
        }

        public override void Unlisten()
        {
            _play.Unlisten();
            _settings.Unlisten();

            _gift.Unlisten();
            _mode.Unlisten();
            _trophy.Unlisten();
            _growth.Unlisten();
            _rate.Unlisten();
            _shop.Unlisten();
            _share.Unlisten();
        }
    }
}
