/*
 * Links the game to the Android side. Initialize runs on injection and fetches the activity's
 * static proxy and the analytics object behind it, while the ad bridges are taken from the proxy
 * on demand. Events go out through the Event overloads. A persisted counter fires a conversion on
 * every third call, and Initialize makes one call each time it runs. Java reports a finished video
 * through OnVideoFinished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace Acme.Ad
{
    public class AdSdk : MonoBehaviour
    {
        private AndroidBridge _proxy;
        private AndroidBridge _analytics;

        [Inject]
        private void Initialize()
        {
            // The guard checks this object's own field, so it throws only if Initialize runs a
            // second time on the same instance.
            if (_proxy != null) throw new Exception("Only one instance of Sdk per game.");

            DontDestroyOnLoad(gameObject);
            // The fixed name lets native code address this object. OnVideoFinished takes one
            // string, which is the signature that UnitySendMessage calls need.
            gameObject.name = "AdSdk";
            gameObject.hideFlags = HideFlags.HideInHierarchy;

            var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            var activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");

            _proxy = new AndroidBridge(activity.GetStatic<AndroidJavaObject>("proxy"));
            _analytics = new AndroidBridge(_proxy.Get<AndroidJavaObject>("GetAnalytics"));
            
            Conversion();
        }


        /// <summary>
        /// Each read asks Java for a fresh object and wraps it in a new bridge; the providers read
        /// it once and keep it.
        /// </summary>
        public AndroidBridge Interstitial => new AndroidBridge(_proxy.Get<AndroidJavaObject>("GetInterstitial"));

        public AndroidBridge Video => new AndroidBridge(_proxy.Get<AndroidJavaObject>("GetVideo"));

        public AndroidBridge Banner => new AndroidBridge(_proxy.Get<AndroidJavaObject>("GetBanner"));

        public void Event(string value)
        {
            _analytics.Invoke<string>("Send", value);
        }

        public void Event(string value, Dictionary<string, string> data)
        {
            _analytics.Invoke<string, string>("Send", value, FromDictionaryToJson(data));
        }
        public void Event(string value, string data)
        {
            _analytics.Invoke<string, string>("Send", value, data);
        }
        public string FromDictionaryToJson(Dictionary<string, string> dictionary)
        {
            // Each pair becomes "key":"value", joined by commas: {a:1, b:2} gives
            // {"a":"1","b":"2"}, and an empty dictionary gives {}. Backslashes and quotes are escaped.
            Func<string, string> escape = text => text?.Replace("\\", "\\\\").Replace("\"", "\\\"");
            var entries = dictionary.Select(kvp => string.Format("\"{0}\":\"{1}\"", escape(kvp.Key), escape(kvp.Value))).ToArray();
            return "{" + string.Join(",", entries) + "}";
        }

        private static int Conversions { get { return PlayerPrefs.GetInt("conversions", 0); } set { PlayerPrefs.SetInt("conversions", value); } }
        public void Conversion()
        {
            // Reads, adds one and writes back. Starting from 0, the third call sees 3, calls
            // Conversion on Java and resets the value to 0, so the stored value cycles 1, 2, 0.
            Conversions++;
            if (Conversions == 3)
            {
                _analytics.Invoke("Conversion");
                Conversions = 0;
            }
        }

        /// <summary>
        /// A single slot, not an event: AdVideoProvider assigns it in its constructor, so only the
        /// last provider built is notified. The string passed to OnVideoFinished is ignored.
        /// </summary>
        public Action OnVideoFinishedCallback;
        public void OnVideoFinished(string value)
        {
            OnVideoFinishedCallback?.Invoke();
        }
    }
}
