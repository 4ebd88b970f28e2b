/*
 * Static counterpart of the product catalogue, marked obsolete. It holds the same kind of named
 * products and currency packs in lists, and its lookups by exact Id return null when nothing
 * matches.
 */
using System;
using System.Collections.Generic;

namespace Acme.Trade
{
	[Obsolete]
	public class ProductsStatic
	{
		/// <summary>
		/// Starts empty, so Get(id) finds nothing until callers add products.
		/// </summary>
		public static List<Product> List = new List<Product>();

		public static Product DailyReward = new Product("daily_reward");
		public static Product Currency = new Product("currency");
		public static Product Vip = new Product("vip");
		public static Product Plays = new Product("plays");
		public static Product AssetsVersion = new Product("assets_version");

		private static readonly List<Product> CurrencyPacks = new List<Product>
		{
			new Product("com.coins.400", 0.99, 400),
			new Product("com.coins.2500", 4.99, 2500),
			new Product("com.coins.6000", 9.99, 6000),
			new Product("com.coins.12500", 19.99, 12500),
			new Product("com.coins.32500", 49.99, 32500),
			new Product("com.coins.70000", 99.99, 70000)
		};
		
		public static Product Get(List<Product> list, string id)
		{
			return list.Find(x => x.Id.Equals(id));
		}

		public static Product Get(string id)
		{
			return Get(List, id);
		}
		
		public static bool Buyable(Product item)
		{
			// Contains uses reference equality for Product, so only the instances in this list
			// match, not copies with the same Id.
			return CurrencyPacks.Contains(item);
		}

		public static Product FindCurrencyPack(string id)
		{
			return Get(CurrencyPacks, id);
		}
	}
}
