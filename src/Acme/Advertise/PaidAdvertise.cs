/*
 * Manager for ads the player asks for, with no no-ads check. Providers are indexed by Kind, a
 * missing network route fails the request early, and a countdown built with 2 spaces successive
 * shows.
 */
using System;
using System.Collections.Generic;
using Acme.Advertise.Enums;
using Acme.Advertise.Interfaces;
using Acme.Utils;
using Zenject;
using UnityEngine;

namespace Acme.Advertise

{
    public class PaidAdvertise : IAdvertiseManager
    {
        private readonly Countdown _timer = new Countdown(2f);

        private readonly Dictionary<AdvertiseKind, IAdvertiseProvider> _providers =
            new Dictionary<AdvertiseKind, IAdvertiseProvider>();

        [Inject]
        public PaidAdvertise(List<IAdvertiseProvider> providers)
        {
            foreach (var provider in providers)
            {
                if (_providers.ContainsKey(provider.Kind))
                    throw new Exception($"Provider type collision! A \"{provider.Kind}\" type is already registered. ");
                _providers[provider.Kind] = provider;
            }
        }
        /// <summary>
        /// Reachability reports only whether a network route exists, not whether a server answers.
        /// </summary>
        private static bool HasInternet => Application.internetReachability != NetworkReachability.NotReachable;
        public bool IsReady(AdvertiseKind kind)
        {
            if (!_providers.ContainsKey(kind))
                throw new Exception($"No provider for \"{kind}\" type.");
            var provider = _providers[kind];
            if (!(provider is IAdvertisePreload))
                return false;
            return (provider as IAdvertisePreload).IsReady();
        }


        public AdvertiseResult Show(AdvertiseKind advertise, Action<AdvertiseResult> onComplete)
        {
            // Without a network, the callback, when given, runs with NoInternet and the same value
            // is returned.
            if (!HasInternet)
            {
                onComplete?.Invoke(AdvertiseResult.NoInternet);
                return AdvertiseResult.NoInternet;
            }
            // During cooldown the callback is not called; callers must read the returned
            // TooManyRequests.
            if (!_timer.Finished())
                return AdvertiseResult.TooManyRequests;
            // The timer restarts before the lookup, so an unknown kind still starts the cooldown
            // and then throws.
            _timer.Reset();

            if (!_providers.ContainsKey(advertise))
                throw new Exception($"No provider for \"{advertise}\" type.");
            return _providers[advertise].Show(onComplete);
        }

        public AdvertiseResult Preload(AdvertiseKind advertise)
        {
            // Preloading is not throttled; it is only refused when there is no network.
            if (!HasInternet)
                return AdvertiseResult.NoInternet;

            if (!_providers.ContainsKey(advertise))
                throw new Exception($"No provider for \"{advertise}\" type.");
            var provider = _providers[advertise];
            if (!(provider is IAdvertisePreload))
                return AdvertiseResult.BadProvider;
            return (provider as IAdvertisePreload).Preload();
        }
    }
}
