namespace BravoNor.Engine
{
    /// <summary>
    /// Log levels from the most to the least talkative. A channel logs a message when its level is
    /// at or above the channel's threshold; None logs nothing.
    /// </summary>
    public enum ChannelLoggerLevel
    {
        VERBOSE,
        DEBUG,
        WARNING,
        ERROR,
        EXCEPTION,
        None,

        Debug = DEBUG,
        Critical = EXCEPTION
    }
}
