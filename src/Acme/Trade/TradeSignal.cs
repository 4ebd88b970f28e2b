/*
 * Groups the trade signals: UpdateCurrency carries an int value, and the other five carry no
 * parameters.
 */
using Zenject;
namespace Acme.Trade
{
	public class TradeSignal
	{
		/// <summary>
		/// Command to update currency value
		/// </summary>
		public class UpdateCurrency:Signal<int, UpdateCurrency> {}
		public class InsufficientFunds:Signal<InsufficientFunds> {}
		public class FirstRun:Signal<FirstRun> {}
		public class EveryRun:Signal<EveryRun> {}
		public class PurchaseSuccess:Signal<FirstRun> {}
		public class PurchaseFailed:Signal<FirstRun> {}
	}
}
