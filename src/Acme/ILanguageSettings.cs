/*
 * Holds the current language as a read-write string.
 */
namespace Acme 
{
    public interface ILanguageSettings 
    {
        string CurrentLanguage { get; set; }
    }
}
