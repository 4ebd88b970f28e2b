/*
 * Text lookup by a single domain key, plus registration of change listeners.
 */
using System;

namespace Acme.Localization.Interfaces
{
    public interface ILocalization
    {
        string Get (string domainKey);
        void Listen(Action listener);
        void Unlisten(Action listener);
    }
}
