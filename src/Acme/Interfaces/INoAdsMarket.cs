/*
 * Purchase entry point that also exposes the read-only no-ads flag.
 */
namespace Acme.Interfaces
{
    public interface INoAdsMarket : IGetNoAdsStatus
    {
        void Buy();
    }
}
