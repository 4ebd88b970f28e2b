/*
 * Rewarded video provider. Show stores the caller's callback and asks Java to show the video;
 * AdSdk's finish notice then runs OnComplete, which hands the callback Ok once. The State value
 * read from Java decides readiness, and every Show schedules a new preload on the AdSdk object.
 */
using System;
using System.Collections;
using Acme.Advertise;
using Acme.Advertise.Enums;
using UnityEngine;
using Zenject;

namespace Acme.Ad
{
    public class AdVideoProvider : IAdvertiseProvider, IAdvertisePreload
    {
        private readonly AdSdk _sdk;
        private Action<AdvertiseResult> _onComplete;
        private readonly AndroidBridge _video;
        private readonly Settings _settings;

        [Inject]
        public AdVideoProvider(AdSdk sdk, Settings settings)
        {
            Kind = settings.Kind;
            _sdk = sdk;
            _video = sdk.Video;
            _settings = settings;
            // Overwrites any earlier handler, so only the provider built last receives finish
            // notices.
            _sdk.OnVideoFinishedCallback = OnComplete;
        }

        public AdvertiseKind Kind { get; private set; }


        void OnComplete()
        {
            _onComplete?.Invoke(AdvertiseResult.Ok);
            // The callback is cleared here so that a repeated finish notice cannot run it twice.
            _onComplete = null;
        }

        public AdvertiseResult Show(Action<AdvertiseResult> onComplete)
        {

            // A second Show before the finish notice replaces the earlier callback, which then
            // never runs.
            _onComplete = onComplete;
            // The status is taken before showing, so a video that is not ready still gets a Show
            // request, but the call returns BadProvider.
            AdvertiseResult status = (_video.Get<int>("State") == (int)AdState.Ready) ? AdvertiseResult.Ok : AdvertiseResult.BadProvider;

            _video.Invoke("Show");

            _sdk.StartCoroutine(Wait(5f, () => { Preload(); })); //иногда видео не показывается а состояние до этого было "готово". Перестраховка - перезагружать видео каждый раз

            return status;
        }

        static IEnumerator Wait(float delay, Action callback)
        {
            // WaitForSeconds counts scaled time, so while Time.timeScale is 0 the preload is held
            // back.
            yield return new WaitForSeconds(delay);
            callback();
        }

        public AdvertiseResult Preload()
        {
            _video.Invoke("Preload");
            return AdvertiseResult.Ok;
        }

        public bool IsReady()
        {
            return _video.Get<int>("State") == (int)AdState.Ready;
        }

        [System.Serializable]
        public class Settings
        {
            public AdvertiseKind Kind = AdvertiseKind.Video;
        }
    }
}
