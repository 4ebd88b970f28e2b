/*
 * Result popup showing score, player name and rank labels, with again, menu and share buttons that
 * Listen wires in that order.
 */
using System;
using Acme.Gui;
using UnityEngine;
using Widgets;

namespace Lickster.Ui
{
    public sealed class Score : PopUp
    {
        [SerializeField]    UILabel         _score;
        [SerializeField]    UILabel         _name;
        [SerializeField]    UILabel         _rank;

        [SerializeField]    Button          _againButton;
        [SerializeField]    Button          _menuButton;
        [SerializeField]    Button          _shareButton;

        /// <summary>
        /// Only writes the labels; Ux.Score supplies the values from stored preferences.
        /// </summary>
        public void Set(int score, string name, string rank)
        {
            _score.text = score.ToString();
            _name.text = name;
            _rank.text = rank;
        }

        public void Listen(
                Action  onPlay, 
                Action  onMenu,
                Action  onShare)
        {
            _againButton.Listen(onPlay);
            _menuButton.Listen(onMenu);
            _shareButton.Listen(onShare);
        }

        public override void Unlisten()
        {
            _againButton.Unlisten();
            _menuButton.Unlisten();
            _shareButton.Unlisten();
        }
    }
}
