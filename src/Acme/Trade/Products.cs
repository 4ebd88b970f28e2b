/*
 * Asset holding the product catalogue: a general list, named single products, and a fixed set of
 * currency packs with prices and coin amounts. Lookups search by exact Id and return null when
 * nothing matches.
 */
using System;
using UnityEngine;

namespace Acme.Trade
{
	[Serializable]
	[CreateAssetMenu(menuName = "Acme/Trade/Products", fileName = "Products")]
	public class Products : ScriptableObject
	{
		public Product[] List;
		
		public Product DailyReward = 	new Product("daily_reward");
		public Product Currency = 		new Product("currency");
		public Product NoAds = 		    new Product("no_ads");
		public Product Plays = 			new Product("plays");
		public Product AssetsVersion = 	new Product("assets_version");
		
		public Product[] CurrencyPacks = 
		{
			new Product("com.coins.400", 0.99, 400),
			new Product("com.coins.2500", 4.99, 2500),
			new Product("com.coins.6000", 9.99, 6000),
			new Product("com.coins.12500", 19.99, 12500),
			new Product("com.coins.32500", 49.99, 32500),
			new Product("com.coins.70000", 99.99, 70000)
		};
		
		public Product Get(Product[] list, string id)
		{
			// The array must not be null, and every entry needs a non-null Id, since Equals is
			// called on it.
			return Array.Find(list, x => x.Id.Equals(id));
		}
		
		public Product Get(string id)
		{
			return Get(List, id);
		}
		
		public bool Buyable(Product item)
		{
			// IndexOf compares references here because Product does not override Equals. Only this
			// asset's own pack objects count, not copies with the same Id.
			return Array.IndexOf(CurrencyPacks, item) > -1;
		}
		
		public Product FindCurrencyPack(string id)
		{
			return Get(CurrencyPacks, id);
		}
	}
}
