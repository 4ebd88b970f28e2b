/*
 * Result codes for advertising calls, with Ok as the first value.
 */
namespace Acme.Advertise.Enums
{
    public enum AdvertiseResult
    {
        Ok,
        NoInternet,
        NoAdvertise,
        TooManyRequests,
        BadProvider,
    }
}
