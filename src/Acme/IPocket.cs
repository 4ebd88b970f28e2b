using Acme.Interfaces;

namespace Acme
{
    /// <summary>
    /// The player's currency and no-ads flag, as a save snapshot reads them.
    /// </summary>
    public interface IPocket : IGetCurrencyAmount, IGetNoAdsStatus
    {
    }
}
