/*
 * Builds its provider list once injection is done, then merges each provider's optional pair into
 * a fresh dictionary on every request.
 */
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Application
{
    /// <summary>
    /// Collects the extra error-log data of every provider, read at the moment it is asked for.
    /// </summary>
    public class CustomErrorLogDataAggregator : ICustomErrorLogDataAggregator
    {
        [Inject]
        public ILastWwwRequestTracker LastWwwRequestTracker { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        private readonly List<ICustomErrorLogDataProvider> Providers = new List<ICustomErrorLogDataProvider>();

        /// <summary>
        /// Runs after property injection, so the tracker and logger copied into the WWW provider
        /// are already set.
        /// </summary>
        [PostConstruct]
        public void Init()
        {
            Providers.Add(new MemoryInfoErrorLogDataProvider());
            Providers.Add(new WwwRequestErrorLogDataProvider
            {
                LastWwwRequestTracker = LastWwwRequestTracker,
                ChannelLogger = ChannelLogger
            });
        }

        public Dictionary<string, string> GetCustomErrorLogData()
        {
            var data = new Dictionary<string, string>();
            foreach (ICustomErrorLogDataProvider provider in Providers)
            {
                // A provider that returns null adds nothing, so the result can be an empty
                // dictionary.
                KeyValuePair<string, string>? entry = provider.GetCustomErrorLogData();
                if (entry.HasValue)
                {
                    // The indexer is used rather than Add, so a key repeated by a later provider
                    // overwrites the earlier value instead of throwing.
                    data[entry.Value.Key] = entry.Value.Value;
                }
            }
            return data;
        }
    }
}
