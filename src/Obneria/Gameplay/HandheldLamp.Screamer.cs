using UnityEngine;
using DG.Tweening;
using Helpers;

namespace Obneria.Gameplay
{
    public partial class HandheldLamp
    {
        /// <summary>
        /// After the darkness: the scream sounds and the screamer shows along its curve.
        /// </summary>
        private void AnimateScreamer()
        {
            _source.PlayOneShot(_audioClip);
            _screamer.gameObject.Activate();
            _screamer.color = new Color(1f, 1f, 1f, 0f);
            _screamer.DOColor(Color.white, 1f)
                .SetEase(_screamerAnimation);
        }
    }
}
