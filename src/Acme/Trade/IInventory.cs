/*
 * Per-product quantity store: add, remove, read and overwrite counts, and list the products.
 */
using System;

namespace Acme.Trade
{
    public interface IInventory
    {
        void Give (Product product, Int32 quantity);
        void Take (Product product, Int32 quantity);

        Int32 Count (Product product);
        void Set (Product product, Int32 quantity);
        
        Product[] Products { get; }
    }
}
