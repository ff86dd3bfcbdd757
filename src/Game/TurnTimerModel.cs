using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// The turn timer the board shows: whose it is, whether it is the mulligan's and the time
    /// left, in milliseconds.
    /// </summary>
    public class TurnTimerModel
    {
        private float StartTime;

        public bool IsRunning { get; private set; }
        public long Duration { get; private set; }
        public TurnTimerParameters Parameters { get; private set; }

        public void Start(long duration, bool isForLocalPlayer, bool isForMulligans)
        {
            IsRunning = true;
            Duration = duration;
            StartTime = Time.time;
            Parameters = new TurnTimerParameters { IsForLocalPlayer = isForLocalPlayer, IsForMulligans = isForMulligans };
        }

        public void Stop()
        {
            IsRunning = false;
        }

        public long GetTimeRemaining()
        {
            return IsRunning ? System.Math.Max(0, Duration - (long)((Time.time - StartTime) * 1000)) : 0;
        }
    }
}
