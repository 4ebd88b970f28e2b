/*
 * Read-only no-ads flag; the settable Acme.INoAdsStatus is a separate type with the same name.
 */
namespace Acme.Advertise 
{
    public interface INoAdsStatus    
    {
        bool HasNoAds { get; }    
    }
}
