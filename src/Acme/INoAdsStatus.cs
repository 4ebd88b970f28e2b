/*
 * Splits the no-ads flag into a read-only view and a settable extension.
 */
namespace Acme
{
    public interface INoAdsStatus : IGetNoAdsStatus    
    {
        bool HasNoAds { get; set; }    
    }
    
    public interface IGetNoAdsStatus
    {
        bool HasNoAds { get; }
    }
}
