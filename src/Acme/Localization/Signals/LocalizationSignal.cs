/*
 * A signal type with no data, named for a language change.
 */
using Zenject;

namespace Acme.Localization.Signals
{
    public class LocalizationSignal
    {
        public class OnLanguageChanged : Signal<OnLanguageChanged> { }
    }
}
