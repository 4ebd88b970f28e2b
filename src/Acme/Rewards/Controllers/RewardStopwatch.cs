/*
 * Tracks when the next reward is due. It stores that moment as a server time in the data service,
 * together with the gap between the device clock and the server clock. With a valid server time
 * the wait is measured against it; otherwise the device clock minus the stored gap stands in.
 * Initialize subscribes to fetch results before starting a fetch, and each result either saves a
 * new gap or schedules a retry.
 */
using System;
using Acme.Cloud.DataService;
using Acme.Common;
using Acme.Timestamps;
using Zenject;
using UnityEngine;

namespace Acme.Rewards.Controllers
{
	public class RewardStopwatch : IInitializable, IDisposable
	{
		private const string TimestampForReward = "acme.Rewards.Timestamp";
		private const string TimestampOffset = "acme.Rewards.TimestampOffset";
		
		private readonly IDataService _dataService;
		private readonly ITimestamp _datetime;
		private readonly Signals.OnTimeFetched _onTimeFetched;
		
		private readonly Settings _settings;
		
		[Inject]
		public RewardStopwatch(IDataService dataService, 
		                       ITimestamp datetime, 
							   Signals.OnTimeFetched onTimeFetched,
		                       Settings settings)
		{
			_dataService = dataService;
			_datetime = datetime;
			_onTimeFetched = onTimeFetched;
			_settings = settings;
		}
		
		private static long LocalTime
		{
			get { return TimeUtil.GetUtcSeconds(); }
		}

		public bool IsDone
		{
			get { return Delay == 0; }
		}

		public void Initialize()
		{
			_onTimeFetched.Listen(OnTimeFetched);
			
			_datetime.Refresh();
		}
		
		public void Dispose()
		{
			_onTimeFetched.Unlisten(OnTimeFetched);
		}
		
		public long Delay
		{
			get
			{
				if (_datetime.IsValid)
				{
					long now = _datetime.Timestamp;
					return Max(0, RewardTimestamp() - now);
				}

				// Offline estimate: device time minus the stored gap approximates server time.
				// Example: a reward due at 87400, device time 2010 and gap 10 give 85400. Results
				// under 5 become -1, so IsDone stays false without a valid server time.
				long timeToReward = Max(0, RewardTimestamp() - (LocalTime - _dataService.GetLong(TimestampOffset, 0)));
				return timeToReward < 5 ? -1 : timeToReward;
			}
		}
		
		private long RewardTimestamp()
		{
			if (!_dataService.Has(TimestampForReward))
			{
				// Read before Reset, since Reset starts a new fetch on the time source.
				long now = _datetime.Timestamp;
				Reset(_settings.FirstRewardDelay);

				// -1 means there is no server time, so the device clock gives this first answer.
				if (now == -1)
					return LocalTime + _settings.FirstRewardDelay;

				return now + _settings.FirstRewardDelay;
			}

			return _dataService.GetLong(TimestampForReward);
		}

		public void Reset(long delay = -1)
		{
			if (_datetime.IsValid)
			{
				if(delay == -1)
					delay = _settings.RewardDelay;
				
				// Example: server time 1000, device time 1010 and delay 86400 store a due time of
				// 87400 and a gap of 10. Nothing is stored without a valid server time, so the
				// first-call path in RewardTimestamp can run again.
				_dataService.SetLong(TimestampForReward, _datetime.Timestamp + delay);
				_dataService.SetLong(TimestampOffset, LocalTime - _datetime.Timestamp);
			}
			
			_datetime.Refresh();
		}

		private static long Max(long a, long b)
		{
			return (a > b) ? a : b;
		}
		
		private void OnTimeFetched(bool isValid, long timestamp)
		{
			// A valid result refreshes the clock gap, and a failed one retries after the
			// configured delay.
			if(isValid)
				_dataService.SetLong(TimestampOffset, LocalTime - _datetime.Timestamp);
			else
				_datetime.Refresh(_settings.DelayToRefreshTimestampIfFail);
		}

		[Serializable]
		public class Settings
		{
			public float DelayToRefreshTimestampIfFail = 5f;
			public long FirstRewardDelay = 14400; // 4 hours
			public long RewardDelay = 86400; // 24 hours
		}
	}
}
