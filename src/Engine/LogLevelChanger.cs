namespace BravoNor.Engine
{
    public interface LogLevelChanger
    {
        ChannelLoggerLevel GetThreshold(string channelName);

        /// <summary>
        /// With save set, the level is kept across runs until ClearSavedLogLevels.
        /// </summary>
        void SetThreshold(string channelName, ChannelLoggerLevel level, bool save);

        void ClearSavedLogLevels();
    }
}
