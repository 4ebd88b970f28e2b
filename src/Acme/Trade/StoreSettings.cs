/*
 * Serializable store setting holding an integer StartCurrency that defaults to 100.
 */
using System;

namespace Acme.Trade
{
	[Serializable]
	public class StoreSettings
	{
		public int StartCurrency = 100;
	}
}
