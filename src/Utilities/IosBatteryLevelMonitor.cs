/*
 * Reports the battery level and charging state on iOS by calling native functions, logging each
 * reading at debug level on the METRICS channel.
 */
using System.Runtime.InteropServices;
using BravoNor.Engine;

namespace BravoNor.Utilities
{
    public class IosBatteryLevelMonitor : IBatteryLevelMonitor
    {
        private readonly ChannelLogger ChannelLogger;

        /// <summary>
        /// __Internal binds to native code statically linked into the iOS app rather than to a
        /// separate library.
        /// </summary>
        [DllImport("__Internal")]
        private static extern float GetBatteryLevel();

        [DllImport("__Internal")]
        private static extern bool IsBatteryCharging();

        public IosBatteryLevelMonitor(ChannelLogger channelLogger)
        {
            this.ChannelLogger = channelLogger;
        }

        public float CurrentBatteryLevel
        {
            get
            {
                // Each property read makes a fresh native call; no value is cached.
                float battery = GetBatteryLevel();
                ChannelLogger.LogDebug("METRICS", $"Current iOS battery level is {battery}");
                return battery;
            }
        }

        public bool IsCharging
        {
            get 
            {
                bool charging = IsBatteryCharging();
                ChannelLogger.LogDebug("METRICS", $"iOS Battery is{(charging ? " " : " NOT ")}charging.");
                return charging;
            }
        }
    }
}
