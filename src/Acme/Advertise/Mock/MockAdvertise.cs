/*
 * Test provider for whatever kind it is given at construction; it reports Ok for every call and is
 * always ready.
 */
using System;
using UnityEngine;
using Acme.Advertise.Enums;

namespace Acme.Advertise.Mock
{
    public class MockAdvertise : IAdvertiseProvider, IAdvertisePreload
    {
        public MockAdvertise(AdvertiseKind kind)
        {
            Kind = kind;
        }

        public AdvertiseKind Kind { get; private set; }

        public AdvertiseResult Show(Action<AdvertiseResult> onComplete)
        {
            // The callback runs synchronously, before Show returns, unlike the video provider.
            if (onComplete != null)
                onComplete(AdvertiseResult.Ok);
            return AdvertiseResult.Ok;
        }

        public AdvertiseResult Preload()
        {
            return AdvertiseResult.Ok;
        }

        public bool IsReady()
        {
            return true;
        }
    }
}
