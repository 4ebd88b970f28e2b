/*
 * Static access to one AdvertiseController. Each construction replaces the stored controller, and
 * the static methods fail with a null reference until one has been built.
 */
using System;

namespace Acme.Advertise
{
    [Obsolete]
    public class StaticAdvertiseManager
    {
        private static AdvertiseController _instance;

        public StaticAdvertiseManager(AdvertiseController controller)
        {
            _instance = controller;
        }

        public static Enums.AdvertiseResult Show(AdvertiseKind kind)
        {
            return _instance.Show(kind);
        }

        public static Enums.AdvertiseResult Paid(AdvertiseKind kind)
        {
            return _instance.Paid(kind);
        }

        public static bool Preload(AdvertiseKind kind)
        {
            return _instance.Preload(kind);
        }
    }
}
