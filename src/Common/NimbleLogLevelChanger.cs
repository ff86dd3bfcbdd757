/*
 * Reads and sets the Nimble SDK's log level in terms of the game's logger levels.
 */
using BravoNor.Engine;

namespace BravoNor.Common
{
    public interface NimbleLogLevelChanger
    {
        ChannelLoggerLevel GetNimbleLogLevel();

        void SetNimbleLogLevel(ChannelLoggerLevel level);
    }
}
