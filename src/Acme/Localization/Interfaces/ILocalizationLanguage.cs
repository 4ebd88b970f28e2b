/*
 * Language selection: the available list, a read-write current language, and stepping forward or
 * back.
 */
using Acme.Localization.Enums;

namespace Acme.Localization.Interfaces
{
    public interface ILocalizationLanguage
    {
        Language[] AvailableLanguages { get; }
        Language CurrentLanguage { get; set; }
        
        void NextLanguage();
        void PreviousLanguage();
    }
}
