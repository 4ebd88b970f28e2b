/*
 * In-memory no-ads flag that starts false, is lost on restart, and logs a warning whenever an
 * instance is built.
 */
using UnityEngine;

namespace SdkProxy
{
    public class MockNoAdsStatus : Acme.INoAdsStatus, Acme.IGetNoAdsStatus
    {
        [Zenject.InjectAttribute]
        public MockNoAdsStatus()
        {
            Debug.LogWarning("Используется тестовый MockNoAdsStatus!\n" +
                "Нужно реализовать собственный класс реализующий интерфейс INoAdsStatus.");
        }

        public bool HasNoAds { get; private set; }
        public void On()
        {
            HasNoAds = true;
        }

        public void Off()
        {
            HasNoAds = false;
        }

        public void Toggle()
        {
            HasNoAds = !HasNoAds;
        }

        /// <summary>
        /// The explicit implementation lets code holding INoAdsStatus set the flag, while the
        /// public property's setter stays private.
        /// </summary>
        bool Acme.INoAdsStatus.HasNoAds
        {
            get { return HasNoAds;}
            set { HasNoAds = value; }
        }
    }
}
