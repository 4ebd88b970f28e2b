// Stand-in for the Java ad SDK behind the activity's proxy: analytics object, interstitial, rewarded video and banner.
using System;
using UnityEngine;

namespace Android
{
    [JavaClass("com.acme.sdk.AdProxy")]
    public class AdProxy
    {
        private readonly AdAnalytics _analytics = new AdAnalytics();
        private readonly AdInterstitial _interstitial = new AdInterstitial();
        private readonly AdVideo _video = new AdVideo();
        private readonly AdBanner _banner = new AdBanner();

        public AdAnalytics GetAnalytics() { return _analytics; }
        public AdInterstitial GetInterstitial() { return _interstitial; }
        public AdVideo GetVideo() { return _video; }
        public AdBanner GetBanner() { return _banner; }
    }

    // The calls themselves are what a test reads (Java.Calls).
    [JavaClass("com.acme.sdk.AdAnalytics")]
    public class AdAnalytics
    {
        public void Send(string eventName) { }
        public void Send(string eventName, string json) { }
        public void Conversion() { }
    }

    [JavaClass("com.acme.sdk.AdInterstitial")]
    public class AdInterstitial
    {
        public void Preload() { }
        public void Show() { }
    }

    // State: 0 none, 1 loading, 2 loaded. A load completes in the next frame; a shown video reports back through
    // UnitySendMessage and is unloaded until the next Preload.
    [JavaClass("com.acme.sdk.AdVideo")]
    public class AdVideo
    {
        private int _state;

        public int State() { return _state; }

        public void Preload()
        {
            if (_state != 0) return;
            _state = 1;
            Engine.Post(() => { if (_state == 1) _state = 2; });
        }

        public void Show()
        {
            if (_state != 2) return;
            _state = 0;
            UnityPlayer.UnitySendMessage("AdSdk", "OnVideoFinished", "");
        }
    }

    // A smart banner: the screen's width, 50 dp high (density from a 360 dp wide screen).
    [JavaClass("com.acme.sdk.AdBanner")]
    public class AdBanner
    {
        public void Show() { }
        public void Hide() { }
        public int GetWidth() { return Screen.width; }
        public int GetHeight() { return (int)Math.Round(50f * Math.Min(Screen.width, Screen.height) / 360f); }
    }
}
