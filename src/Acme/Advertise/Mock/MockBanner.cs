/*
 * Banner provider whose Show and Hide do nothing and whose Size is always a zero vector.
 */
using UnityEngine;

namespace Acme.Advertise.Mock
{
    public class MockBanner : IBannerProvider
    {
        public void Show()
        {
        }

        public void Hide()
        {
        }

        public Vector2 Size()
        {
            return default(Vector2);
        }
    }
}
