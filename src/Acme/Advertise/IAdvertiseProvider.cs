/*
 * Ad kinds with explicit values from None (0) to Rewarded (5), and a provider contract that
 * exposes its kind and shows an ad with an optional result callback.
 */
using System;
using Acme.Advertise.Enums;

namespace Acme.Advertise
{
    [Serializable]
    public enum AdvertiseKind
    {
        None       = 0x0,
        Pause      = 0x1,
        Quit       = 0x2,
        Fullscreen = 0x3,
        Video      = 0x4,
        Rewarded   = 0x5,
    }
    
    public interface IAdvertiseProvider
    {
        AdvertiseKind Kind { get; }

        AdvertiseResult Show(Action<AdvertiseResult> callback = null);
    }
}
