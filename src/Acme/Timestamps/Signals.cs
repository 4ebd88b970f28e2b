/*
 * Declares the time fetch signal, which carries whether the fetch succeeded and the timestamp, or
 * -1 when it is unknown.
 */
using Zenject;
namespace Acme.Timestamps
{
	public class Signals
	{
		public class OnTimeFetched : Signal<bool, long, OnTimeFetched> {}
	}
}
