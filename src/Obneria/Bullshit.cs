/*
 * Reports no-ads status; HasNoAds is never set here, so it stays false.
 */
namespace Obneria
{

    public class Bullshit : Acme.Advertise.INoAdsStatus
    {
        public bool HasNoAds { get; private set; }
    }
}
