/*
 * Shows the banner only while the player lacks no-ads, and hides it when the OnNoAdsObtained
 * signal arrives with true. The signal subscription lasts from Zenject's Initialize call to its
 * Dispose call.
 */
using Zenject;
using UnityEngine;

namespace Acme.Advertise
{
    public class BannerController : IInitializable, System.IDisposable
    {
        private readonly IBannerProvider _provider;
        private readonly Signals.OnNoAdsObtained _onNoAdsObtained;
        private readonly INoAdsStatus _noAdsStatus;

        [Inject]
        public BannerController(Signals.OnNoAdsObtained onNoAdsObtained, INoAdsStatus noAdsStatus, IBannerProvider provider)
        {
            _onNoAdsObtained = onNoAdsObtained;
            _noAdsStatus = noAdsStatus;
            _provider = provider;
        }

        public void Initialize()
        {
            _onNoAdsObtained.Listen(OnNoAdsObtained);
        }

        public void Dispose()
        {
            _onNoAdsObtained.Unlisten(OnNoAdsObtained);
        }

        private void OnNoAdsObtained(bool status)
        {
            // A false signal leaves the banner as it is; the banner is not shown again
            // automatically.
            if (status)
            {
                Hide();
            }
        }

        public void Show()
        {
            // The status is read on every call, so a purchase made after startup blocks later
            // shows.
            if (!_noAdsStatus.HasNoAds)
            {
                _provider.Show();
            }
        }

        public void Hide()
        {
            _provider.Hide();
        }

        public Vector2 Size()
        {
            return _provider.Size();
        }
    }
}
