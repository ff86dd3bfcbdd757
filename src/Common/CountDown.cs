/*
 * Counts down to an end time and dispatches the time left through CountdownIntervalSignal once per
 * interval. The constructor starts the coroutine at once on the given runner, but the first tick
 * comes only after one full interval. Cancel stops any further ticks. Once the end time has
 * passed, one last tick reports zero and the loop stops.
 */
using System;
using System.Collections;
using BravoNor.Engine.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Common
{
    public class CountdownIntervalSignal : Signal<TimeSpan> { }

    public class CountDown
    {
        private readonly DateTime EndDateTime;
        private readonly float CountdownIntervalInSeconds;
        private bool Done;

        public readonly CountdownIntervalSignal CountdownIntervalSignal = new CountdownIntervalSignal();

        public CountDown(DateTime endDateTime, float intervalInSeconds, IRoutineRunner routineRunner)
        {
            EndDateTime = endDateTime;
            CountdownIntervalInSeconds = intervalInSeconds;
            routineRunner.StartCoroutine(Countdown());
        }

        public void Cancel()
        {
            Done = true;
        }

        public TimeSpan TimeRemaining()
        {
            // The end time must be in UTC because it is compared with DateTime.UtcNow. A negative
            // difference is clamped to zero.
            var timeRemaining = EndDateTime.Subtract(DateTime.UtcNow);
            return timeRemaining.TotalMilliseconds > 0 ? timeRemaining : new TimeSpan(0);
        }

        private IEnumerator Countdown()
        {
            while (!Done)
            {
                yield return new WaitForSeconds(CountdownIntervalInSeconds);
                // Checked again after the wait so that a Cancel made during the wait suppresses
                // this tick.
                if (!Done)
                {
                    TimeSpan timeRemaining = TimeRemaining();
                    if(timeRemaining.Ticks <= 0)
                    {
                        Done = true;
                    }
                    CountdownIntervalSignal.Dispatch(timeRemaining);
                }
            }
        }
    }
}
