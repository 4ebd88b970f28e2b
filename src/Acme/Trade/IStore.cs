/*
 * Store contract: restore, buy with an optional handler, check bought or affordable products, list
 * bought and selling products, read the last purchase and get a localized price by uid.
 */
namespace Acme.Trade
{
    public interface IStore
    {
        void Restore();
        void Buy(Product product);
        void Buy(Product product, System.Action<Product> handler);

        bool Bought(Product product);
        bool CanAfford(Product product);
        
        Product[] Bought();
        Product[] Selling();
        
        Product LastPurchase { get; }

        string LocalizedPrice(string uid);
    }
}
