/*
 * Placeholder popup with a single back button that Listen wires and Unlisten detaches; PopUp.Hide
 * calls Unlisten.
 */
using System;
using Widgets;
using UnityEngine;

namespace Lickster.Ui
{
    public class CommingSoon : PopUp
    {
        [SerializeField]    Button          _back;

        public void Listen(Action onBack)
        {
            _back.Listen(onBack);
        }

        public override void Unlisten()
        {
            _back.Unlisten();
        }
    }
}
