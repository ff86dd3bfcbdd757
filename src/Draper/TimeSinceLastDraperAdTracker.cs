/*
 * Tracks when the last ad was shown, using unscaled time from TimeProvider, and reports the whole
 * minutes since then. A session start clears the stored time. Listeners are attached in the
 * post-construct step, after the signals have been injected.
 */
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using UnityEngine;

namespace BravoNor.Draper
{
	public class TimeSinceLastDraperAdTracker : ITimeSinceLastDraperAdTracker
	{
		private const float SECONDS_PER_MINUTE = 60f;

		private float? TimeOfLastAdShown;

		[Inject]
		public SendCopernicusSessionStartEventSignal SessionStartSignal { private get; set; }

		[Inject]
		public DraperAdShownSignal DraperAdShownSignal { private get; set; }

		[Inject]
		public TimeProvider TimeProvider { private get; set; }

		[PostConstruct]
		public void OnPostConstruct()
		{
			this.SessionStartSignal.AddListener(sessionStartEvent => OnSessionStart());
			this.DraperAdShownSignal.AddListener(OnDraperAdShown);
		}

		private void OnSessionStart()
		{
			TimeOfLastAdShown = null;
		}

		private void OnDraperAdShown()
		{
			TimeOfLastAdShown = TimeProvider.GetUnscaledTime();
		}

		public int MinutesSinceLastAdShown
		{
			get
			{
				if (!TimeOfLastAdShown.HasValue)
				{
					// No ad this session reads as int.MaxValue, which is larger than any real gap.
					return int.MaxValue;
				}

				// Truncates, so 150 seconds is 2.5 minutes and is reported as 2.
				return (int) ((TimeProvider.GetUnscaledTime() - TimeOfLastAdShown.Value) / SECONDS_PER_MINUTE);
			}
		}
	}
}
