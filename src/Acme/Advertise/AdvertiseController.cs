/*
 * Single controller for free and paid ads. Providers are indexed by Kind, and free requests are
 * skipped when the player has no-ads. One countdown, built with 5, throttles both free and paid
 * shows.
 */
using System;
using System.Collections.Generic;
using Acme.Utils;
using Zenject;

namespace Acme.Advertise
{
    [Obsolete("Используй новые контроллеры, для платной и бесплатной рекламы соотвественно")]
    public class AdvertiseController
    {
        private readonly Countdown _timer = new Countdown(5f);
        private readonly Dictionary<AdvertiseKind, IAdvertiseProvider> _providers =
            new Dictionary<AdvertiseKind, IAdvertiseProvider>();

        private readonly INoAdsStatus _adsStatus;

        [Inject]
        public AdvertiseController(INoAdsStatus adsStatus, List<IAdvertiseProvider> providers)
        {
            _adsStatus = adsStatus;
            foreach (var provider in providers)
            {
                // Two providers with the same Kind throw here, so the injected list must hold
                // exactly one provider per kind.
                if (_providers.ContainsKey(provider.Kind))
                    throw new Exception($"Provider type collision! A \"{provider.Kind}\" type is already registered. ");
                _providers[provider.Kind] = provider;
            }
        }

        public Enums.AdvertiseResult Show(AdvertiseKind kind)
        {
            return _adsStatus.HasNoAds ? Enums.AdvertiseResult.Ok : Present(kind);
        }

        /// <summary>
        /// Calls Finish on the shared countdown before Present checks it; the free path in Show
        /// makes no such call.
        /// </summary>
        public Enums.AdvertiseResult Paid(AdvertiseKind kind)
        {
            _timer.Finish();
            return Present(kind);
        }

        public bool IsReady(AdvertiseKind kind)
        {
            if (!_providers.ContainsKey(kind))
                throw new Exception($"No provider for \"{kind}\" type.");
            var provider = _providers[kind];
            // Providers that do not support preloading count as never ready.
            if (!(provider is IAdvertisePreload))
                return false;
            return (provider as IAdvertisePreload).IsReady();
        }

        private Enums.AdvertiseResult Present(AdvertiseKind kind)
        {
            // The cooldown is checked before the kind is looked up, so an unknown kind during
            // cooldown returns TooManyRequests instead of throwing.
            if (!_timer.Finished())
                return Enums.AdvertiseResult.TooManyRequests;
            // Reset comes before the lookup, so a missing provider still restarts the cooldown.
            _timer.Reset();

            if (!_providers.ContainsKey(kind))
                throw new Exception($"No provider for \"{kind}\" type.");
            // No completion callback is passed, so results arrive only as the return value.
            return _providers[kind].Show(null);
        }

        public bool Preload(AdvertiseKind kind)
        {
            // With no-ads, nothing is preloaded and false is returned.
            if (_adsStatus.HasNoAds)
                return false;
            return PaidPreload(kind) == Enums.AdvertiseResult.Ok;
        }

        public Enums.AdvertiseResult PaidPreload(AdvertiseKind kind)
        {
            if (!_providers.ContainsKey(kind))
                throw new Exception($"No provider for \"{kind}\" type.");
            var provider = _providers[kind];
            if (!(provider is IAdvertisePreload))
                return Enums.AdvertiseResult.BadProvider;
            return (provider as IAdvertisePreload).Preload();
        }
    }
}
