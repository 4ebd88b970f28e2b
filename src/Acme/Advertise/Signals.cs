/*
 * Zenject signal types: one carries the no-ads result as a bool, the other a completed ad's kind.
 */
namespace Acme.Advertise
{
    public static class Signals
    {
        public class OnNoAdsObtained : Zenject.Signal<bool, OnNoAdsObtained> { }
        public class OnComplete : Zenject.Signal<AdvertiseKind, OnComplete> { }
    }
}
