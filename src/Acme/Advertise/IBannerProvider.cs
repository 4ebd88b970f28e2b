/*
 * Contract for a banner that can be shown, hidden and asked for its size.
 */
using UnityEngine;

namespace Acme.Advertise
{
    public interface IBannerProvider
    {
        void Show();
        void Hide();

        Vector2 Size();
    }
}
