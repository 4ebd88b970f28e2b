/*
 * Screen contract with callback-based show and hide, unload, and unlisten.
 */
using System;
using UnityEngine;

namespace Acme.Gui
{
    public interface IUi : IUnlisten
    {
        void Show(Action onComplete);
        void Hide(Action onComplete);
        void Unload();
    }
}
