using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Core.Data
{
    /// <summary>
    /// A quest's definition: its localisation keys, the reward tiers shown, the factions it is for
    /// and its events. An unknown quest is an empty config.
    /// </summary>
    public class QuestConfig
    {
        public string QuestId;
        public string Title;
        public string Description;
        public List<int> RewardTiers = new List<int>();
        public FactionType RelevantFactions;
        public List<QuestEventConfig> QuestEvents = new List<QuestEventConfig>();
    }
}
