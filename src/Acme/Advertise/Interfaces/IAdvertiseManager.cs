/*
 * Single entry point that shows or preloads an ad chosen by AdvertiseKind and returns an
 * AdvertiseResult.
 */
using System;
using Acme.Advertise.Enums;
using UnityEngine;

namespace Acme.Advertise.Interfaces
{
    public interface IAdvertiseManager
    {
        AdvertiseResult Show(AdvertiseKind advertise, Action<AdvertiseResult> callback = null);
        
        AdvertiseResult Preload(AdvertiseKind advertise);
    }
}
