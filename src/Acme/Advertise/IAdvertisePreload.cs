/*
 * Contract to start a preload, getting an AdvertiseResult back, and to query readiness.
 */
using Acme.Advertise.Enums;

namespace Acme.Advertise
{
    public interface IAdvertisePreload
    {
        AdvertiseResult Preload();
        bool IsReady();
    }
}
