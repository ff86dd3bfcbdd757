/*
 * Base for channel loggers. Each public method pairs a fixed level with either a finished string
 * or a MessageCreator, and forwards both to one of the two abstract Log overloads, which
 * subclasses implement.
 */
namespace BravoNor.Engine
{
    /// <summary>
    /// Logs messages on named channels. A MessageCreator builds its message only when a listener
    /// needs the text.
    /// </summary>
    public abstract class ChannelLogger
    {
        /// <summary>
        /// Passing a creator instead of a string leaves building the text to the subclass's Log.
        /// </summary>
        public delegate string MessageCreator();

        /// <summary>
        /// Subclasses decide from the channel and level whether to write. The level comes fixed
        /// from the public method that was called.
        /// </summary>
        protected abstract void Log(string channelName, ChannelLoggerLevel level, string message);

        protected abstract void Log(string channelName, ChannelLoggerLevel level, MessageCreator messageCreator);

        public void LogVerbose(string channelName, string message)
        {
            Log(channelName, ChannelLoggerLevel.VERBOSE, message);
        }

        public void LogVerbose(string channelName, MessageCreator messageCreator)
        {
            Log(channelName, ChannelLoggerLevel.VERBOSE, messageCreator);
        }

        public void LogDebug(string channelName, string message)
        {
            Log(channelName, ChannelLoggerLevel.DEBUG, message);
        }

        public void LogDebug(string channelName, MessageCreator messageCreator)
        {
            Log(channelName, ChannelLoggerLevel.DEBUG, messageCreator);
        }

        public void LogWarning(string channelName, string message)
        {
            Log(channelName, ChannelLoggerLevel.WARNING, message);
        }

        public void LogWarning(string channelName, MessageCreator messageCreator)
        {
            Log(channelName, ChannelLoggerLevel.WARNING, messageCreator);
        }

        /// <summary>
        /// No public method passes EXCEPTION or None. Only VERBOSE, DEBUG, WARNING and ERROR reach
        /// Log from here.
        /// </summary>
        public void LogError(string channelName, string message)
        {
            Log(channelName, ChannelLoggerLevel.ERROR, message);
        }

        public void LogError(string channelName, MessageCreator messageCreator)
        {
            Log(channelName, ChannelLoggerLevel.ERROR, messageCreator);
        }
    }
}
