/*
 * Fullscreen provider over the interstitial bridge. Preload and Show forward to Java and report
 * Ok, and IsReady always answers true, so readiness is never checked on this side.
 */
using System;
using Acme.Advertise;
using Acme.Advertise.Enums;
using UnityEngine;
using Zenject;

namespace Acme.Ad
{
    public class AdInterstitialProvider : IAdvertiseProvider, IAdvertisePreload
    {
        private readonly AndroidBridge _interstitial;

        [Inject]
        public AdInterstitialProvider(AdSdk sdk, Settings settings)
        {
            _interstitial = sdk.Interstitial;
            Kind = settings.Kind;
        }

        public AdvertiseKind Kind { get; private set; }

        public AdvertiseResult Preload()
        {
            _interstitial.Invoke("Preload");
            return AdvertiseResult.Ok;
        }

        /// <summary>
        /// The ad is requested, then Ok is reported through the callback when one is given.
        /// </summary>
        public AdvertiseResult Show(Action<AdvertiseResult> onComplete = null)
        {
            _interstitial.Invoke("Show");
            if (onComplete != null) onComplete(AdvertiseResult.Ok);

            return AdvertiseResult.Ok;
        }

        public bool IsReady()
        {
            return true;
        }

        [System.Serializable]
        public class Settings
        {
            public AdvertiseKind Kind = AdvertiseKind.Fullscreen;
        }
    }
}
