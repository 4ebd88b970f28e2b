using System;

namespace Acme.NativeAdvertising
{
    /// <summary>
    /// One native ad as the native side describes it in JSON; NativeSdk stamps Id, Timestamp and
    /// Clicked when it caches it.
    /// </summary>
    [Serializable]
    public class NativeAdvertiseData : IDisposable
    {
        public int Id;
        public long Timestamp;
        public bool Clicked;

        public void Dispose()
        {
            // Only plain data lives on this side, so nothing is released here.
        }
    }
}
