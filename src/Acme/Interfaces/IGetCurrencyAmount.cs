/*
 * Read-only currency amount; ICurrencyAmount builds on it.
 */
namespace Acme.Interfaces
{
    public interface IGetCurrencyAmount
    {
        int Currency { get; }
    }
}
