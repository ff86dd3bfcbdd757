using System;
using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// The user's counters and dates, as kept on the device and synced with the server. As a
    /// delta, the counters hold the amounts to add and the dates the values to set. Dates are
    /// epoch seconds, grouped by kind: NamedDates[kind][name].
    /// </summary>
    [Serializable]
    public class User
    {
        public string BatchIdentifier;
        public Dictionary<string, int> TagCounters = new Dictionary<string, int>();
        public Dictionary<string, Dictionary<string, long>> NamedDates = new Dictionary<string, Dictionary<string, long>>();

        public void Tag(UserTag userTag, int counterDelta)
        {
            Tag(userTag.ToString(), counterDelta);
        }

        public void Tag(string tagKey, int counterDelta)
        {
            int value;
            TagCounters.TryGetValue(tagKey, out value);
            TagCounters[tagKey] = value + counterDelta;
        }

        public void SetDate(string kind, string name, long epochSeconds)
        {
            Dictionary<string, long> dates;
            if (!NamedDates.TryGetValue(kind, out dates))
            {
                dates = new Dictionary<string, long>();
                NamedDates[kind] = dates;
            }
            dates[name] = epochSeconds;
        }

        public long? GetDate(string kind, string name)
        {
            Dictionary<string, long> dates;
            long value;
            if (NamedDates.TryGetValue(kind, out dates) && dates.TryGetValue(name, out value))
            {
                return value;
            }
            return null;
        }

        public bool NeedsSync()
        {
            return TagCounters.Count > 0 || NamedDates.Count > 0;
        }
    }
}
