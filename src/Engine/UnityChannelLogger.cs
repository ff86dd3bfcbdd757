/*
 * Registers itself with the injected ChannelLoggerServer once injection is done, then filters
 * every notification against a per-channel threshold before writing it to the Unity console.
 * GetThreshold resolves a threshold in three steps: the in-memory dictionary, then a PlayerPrefs
 * int saved under the prefix plus channel name, then a default chosen by build type, caching
 * whatever it finds. SetThreshold always updates the cache and writes PlayerPrefs only when asked
 * to, so an unsaved change lasts only as long as this instance. ClearSavedLogLevels removes saved
 * values and empties the cache, so thresholds fall back to the default.
 */
using System.Collections.Generic;
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Engine
{
    /// <summary>
    /// Writes the channel messages that pass their channel's threshold to the engine's console.
    /// Thresholds saved with SetThreshold are kept in PlayerPrefs.
    /// </summary>
    public class UnityChannelLogger : ChannelListener, LogLevelChanger
    {
        private const string SAVED_LEVEL_KEY_PREFIX = "ChannelLoggerLevel_";

        /// <summary>
        /// Caches resolved thresholds by channel name, defaults included, so PlayerPrefs is read at
        /// most once per channel until the cache is cleared.
        /// </summary>
        private readonly Dictionary<string, ChannelLoggerLevel> Thresholds = new Dictionary<string, ChannelLoggerLevel>();

        [Inject]
        public ChannelLoggerServer ChannelLoggerServer { private get; set; }

        [PostConstruct]
        public void PostConstruct()
        {
            // Needs the injected server, so it must run after injection; before this call no
            // messages reach this listener.
            ChannelLoggerServer.AddListener(this);
        }

        public void Notify(string channelName, ChannelLoggerLevel level, string message)
        {
            // Compares by the enum's numeric order: a message passes when its level is at or above
            // the threshold.
            if (level >= GetThreshold(channelName))
            {
                Write(channelName, level, message);
            }
        }

        public void Notify(string channelName, ChannelLoggerLevel level, ChannelLogger.MessageCreator messageCreator)
        {
            if (level >= GetThreshold(channelName))
            {
                // The creator is invoked only once the threshold check passes, so a filtered-out
                // message is never built.
                Write(channelName, level, messageCreator());
            }
        }

        public ChannelLoggerLevel GetThreshold(string channelName)
        {
            ChannelLoggerLevel level;
            if (!Thresholds.TryGetValue(channelName, out level))
            {
                string key = SAVED_LEVEL_KEY_PREFIX + channelName;
                // The saved int is cast straight back to the enum.
                level = PlayerPrefs.HasKey(key) ? (ChannelLoggerLevel)PlayerPrefs.GetInt(key) : GetDefaultThreshold();
                Thresholds[channelName] = level;
            }
            return level;
        }

        public void SetThreshold(string channelName, ChannelLoggerLevel level, bool save)
        {
            Thresholds[channelName] = level;
            if (save)
            {
                PlayerPrefs.SetInt(SAVED_LEVEL_KEY_PREFIX + channelName, (int)level);
                PlayerPrefs.Save();
            }
        }

        public void ClearSavedLogLevels()
        {
            // The union also covers channels that exist only in the cache, such as ones set at
            // runtime that the channel list may not name.
            var channelNames = new HashSet<string>(LogChannels.GetAllChannelNames());
            channelNames.UnionWith(Thresholds.Keys);
            foreach (var channelName in channelNames)
            {
                PlayerPrefs.DeleteKey(SAVED_LEVEL_KEY_PREFIX + channelName);
            }
            PlayerPrefs.Save();
            // With the saved keys deleted and the cache empty, the next GetThreshold for any
            // channel returns the build default.
            Thresholds.Clear();
        }

        private static ChannelLoggerLevel GetDefaultThreshold()
        {
            // Debug builds show DEBUG and above; other builds show only WARNING and above.
            return UnityEngine.Debug.isDebugBuild ? ChannelLoggerLevel.DEBUG : ChannelLoggerLevel.WARNING;
        }

        private static void Write(string channelName, ChannelLoggerLevel level, string message)
        {
            // Channel "A", level WARNING and message "m" give "[A][WARNING] m".
            string text = string.Format("[{0}][{1}] {2}", channelName, level, message);
            switch (level)
            {
                case ChannelLoggerLevel.WARNING:
                    UnityEngine.Debug.LogWarning(text);
                    break;
                case ChannelLoggerLevel.ERROR:
                // ERROR and EXCEPTION both go to LogError; every other level, DEBUG included, goes
                // to plain Log.
                case ChannelLoggerLevel.EXCEPTION:
                    UnityEngine.Debug.LogError(text);
                    break;
                default:
                    UnityEngine.Debug.Log(text);
                    break;
            }
        }
    }
}
