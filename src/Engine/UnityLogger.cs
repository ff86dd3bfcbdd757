using BravoNor.Common;

namespace BravoNor.Engine
{
    /// <summary>
    /// The engine-side logger; one instance also stands for the Nimble log level changer, and
    /// keeps the level the Nimble SDK is to log at.
    /// </summary>
    public class UnityLogger : Logger, NimbleLogLevelChanger
    {
        private ChannelLoggerLevel NimbleLogLevel = ChannelLoggerLevel.WARNING;

        public ChannelLoggerLevel GetNimbleLogLevel()
        {
            return NimbleLogLevel;
        }

        public void SetNimbleLogLevel(ChannelLoggerLevel level)
        {
            NimbleLogLevel = level;
        }
    }
}
