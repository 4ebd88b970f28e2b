/*
 * Transaction source tags with fixed values 0 to 3.
 */
namespace Acme.Cloud
{
    public enum TransactionCurrency
    {
        Coins = 0,
        Money = 1,
        Initial = 2,
        Gift = 3,
    }
}
