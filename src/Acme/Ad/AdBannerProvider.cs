/*
 * Banner provider backed by the banner bridge, which is taken once from AdSdk at construction;
 * Show and Hide forward to Java.
 */
using Acme.Advertise;
using UnityEngine;
using Zenject;

namespace Acme.Ad
{
    public class AdBannerProvider : IBannerProvider
    {
        private readonly AndroidBridge _banner;

        [Inject]
        public AdBannerProvider(AdSdk sdk)
        {
            _banner = sdk.Banner;
        }

        public void Show()
        {
            _banner.Invoke("Show");
        }

        public void Hide()
        {
            _banner.Invoke("Hide");
        }

        /// <summary>
        /// Width and height come back as Java ints from two separate calls and are widened to
        /// floats.
        /// </summary>
        public Vector2 Size()
        {
            float width = _banner.Get<int>("GetWidth");
            float height = _banner.Get<int>("GetHeight");

            return new Vector2(width, height);
        }

        
    }
}
