using System;

namespace LanroNix.Utilities
{
    /// <summary>
    /// Measures its timeout against the UTC wall clock.
    /// </summary>
    public class Timer : ITimer
    {
        private DateTime Deadline = DateTime.MinValue;

        public void Start(float timeoutInSeconds)
        {
            Deadline = DateTime.UtcNow.AddSeconds(timeoutInSeconds);
        }

        public bool TimeoutExceeded()
        {
            return DateTime.UtcNow >= Deadline;
        }
    }
}
