/*
 * Contract shared by code lock views, letting Windows.CodelockView hold any of them.
 */
using Acme.Gui;
using Acme.Utils;
using System;
using UnityEngine;

namespace Obneria.Ui.Codelock
{
    public abstract class CodelockBase : Prefab
    {
        public abstract void Listen(Action<string> onNum, Action onReset, Action onBack);
        public abstract void Reset();
        public abstract void SetQueue(string password);
    }
}
