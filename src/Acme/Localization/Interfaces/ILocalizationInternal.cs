/*
 * Lower-level localization: lookup by id or by domain and key, building an id from domain and key,
 * and a language-change signal.
 */
using Acme.Localization.Signals;
using UnityEngine;

namespace Acme.Localization.Interfaces
{
    public interface ILocalizationInternal
    {
        string GetById (string id);

        string Get (string domain, string key);
        string Id  (string domain, string key);

        LocalizationSignal.OnLanguageChanged OnLanguageChanged { get; }
    }
}
