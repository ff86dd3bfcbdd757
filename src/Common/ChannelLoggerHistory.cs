/*
 * Keeps the most recent log messages in a fixed-size ring buffer so they can be read back as
 * formatted strings. Each Notify stores an entry stamped with the injected timer's real time since
 * startup, and AddNewIndex picks its slot, overwriting the oldest entry once the buffer is full. A
 * message given as a creator delegate is stored unevaluated and is built only when the entry is
 * formatted. GetHistory reads from oldest to newest. Timer must be injected before the first
 * Notify.
 */
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Common
{
    public class ChannelLoggerHistory : ChannelListener
    {
        private const int DEFAULT_HISTORY_LENGTH = 20;

        public struct Entry
        {
            public float                   Timestamp;
            public string                  Channel;
            public ChannelLoggerLevel      LogLevel;
            public string                  Message;
            public ChannelLogger.MessageCreator DelegateMessage;

            public override string ToString()
            {
                // GetHistory calls ToString directly on the array element, so the generated
                // message is cached in that slot and the delegate runs at most once per stored
                // entry.
                if (string.IsNullOrEmpty(Message) && DelegateMessage != null)
                {
                    Message = DelegateMessage();
                }
                return string.Format("[{0:F}][{1}][{2}] {3} ", Timestamp, Channel, LogLevel, Message);
            }
        }

        /// <summary>
        /// Circular storage: FirstEntryIndex is the oldest live slot and EntryCount, at most
        /// Entries.Length, is the number of live entries.
        /// </summary>
        private Entry[] Entries;
        private int FirstEntryIndex;
        private int EntryCount;

        public ChannelLoggerHistory()
        {
            SetHistorySize(DEFAULT_HISTORY_LENGTH);
        }

        [Inject]
        public TimeProvider Timer
        {
            private get;
            set;
        }

        /// <summary>
        /// Allocates a new array, which discards every stored entry.
        /// </summary>
        public void SetHistorySize(int numMessages)
        {
            Entries = new Entry[numMessages];
            FirstEntryIndex = 0;
            EntryCount = 0;
        }

        private void AddEntry(string channelName, ChannelLoggerLevel logLevel, string message)
        {
            int i = AddNewIndex();
            var entry = BuildEntry(channelName, logLevel);
            entry.Message = message;
            Entries[i] = entry;
        }

        public List<string> GetHistory(int maxRecords = 0)
        {
            // A maxRecords of 0 or less returns every entry. Otherwise the oldest maxRecords are
            // returned, so asking for 5 out of 20 gives the first 5 stored.
            var sz = maxRecords > 0 ? System.Math.Min(maxRecords, EntryCount) : EntryCount;
            var m = new List<string>(sz);
            for (var i = 0; i < sz; ++i)
            {
                var idx = (FirstEntryIndex + i) % Entries.Length;
                m.Add(Entries[idx].ToString());
            }
            return m;
        }

        private int AddNewIndex()
        {
            int newItemCount = EntryCount + 1;
            // The buffer is full, so the oldest slot is reused and the start moves on by one,
            // wrapping to 0. With length 20 and start 19, slot 19 is returned and the start
            // becomes 0. EntryCount stays at the length.
            if (newItemCount > Entries.Length)
            {
                var lastIdx = FirstEntryIndex;
                ++FirstEntryIndex;
                if (FirstEntryIndex >= Entries.Length)
                {
                    FirstEntryIndex = 0;
                }
                return lastIdx;
            }
            else
            {
                // The start moves only in the full branch and SetHistorySize resets it to 0, so
                // before the buffer first fills this index simply equals EntryCount.
                int newNextIdx = FirstEntryIndex + EntryCount;
                if (newNextIdx >= Entries.Length)
                {
                    newNextIdx -= Entries.Length;
                }
                EntryCount = newItemCount;
                return newNextIdx;
            }
        }

        public void Notify(string channelName, ChannelLoggerLevel level, string message)
        {
            AddEntry(channelName, level, message);
        }

        public void Notify(string channelName, ChannelLoggerLevel level, ChannelLogger.MessageCreator messageCreator)
        {
            AddEntry(channelName, level, messageCreator);
        }

        private void AddEntry(string channelName, ChannelLoggerLevel logLevel, ChannelLogger.MessageCreator messageCreator)
        {
            int i = AddNewIndex();
            var entry = BuildEntry(channelName, logLevel);
            entry.DelegateMessage = messageCreator;
            Entries[i] = entry;
        }

        private Entry BuildEntry(string channelName, ChannelLoggerLevel logLevel)
        {
            return new Entry
            {
                Timestamp     = Timer.GetRealTimeSinceStartup(),
                Channel       = channelName,
                LogLevel      = logLevel
            };
        }
    }
}
