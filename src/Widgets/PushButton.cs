/*
 * Button whose click finishes at once, running the Listen callback with no animation.
 */
using Acme.Utils;
using DG.Tweening;
using UnityEngine;
using Zenject;
using Quaternion = UnityEngine.Quaternion;

namespace Widgets
{
    public class PushButton : Button
    {
        protected override void Click ()
        {
            OnComplete();
         }
    }
}
