/*
 * Serializable product record: an identifier, a price that defaults to 0 and a quantity that
 * defaults to 1.
 */
using System;

namespace Acme.Trade
{
	[Serializable]
	public class Product
	{
		public string Id;
		public double Price;
		public int Quantity;
		
		public Product(string id, double price = 0d, int quantity = 1)
		{
			Id = id;
			Price = price;
			Quantity = quantity;
		}
	}
}
