// Part of the game server stand-in: the quests it awards, read from the client's quest data (Resources/DataAssets/Quests).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// Normal quests are the quest configs (QuestConfigs/{id}.json) that have no feature-unlock
    /// event, which stay with the client; a config's "Rewards" is what completing it grants. Hero
    /// chains are HeroChains/HeroChain_{heroId}.json, each entry's Rewards granted by its quest.
    /// </summary>
    public class QuestDefinitions
    {
        private const string FEATURE_UNLOCK_EVENT = "FeatureUnlockQuestEventConfig";

        private readonly SortedDictionary<string, JObject> QuestsById = new SortedDictionary<string, JObject>(StringComparer.Ordinal);
        private readonly SortedDictionary<string, List<JObject>> ChainsByHero = new SortedDictionary<string, List<JObject>>(StringComparer.Ordinal);

        public QuestDefinitions(string assetsPath)
        {
            string folder = Path.Combine(assetsPath ?? string.Empty, "Resources", "DataAssets", "Quests");
            foreach (string file in Files(Path.Combine(folder, "QuestConfigs"), "*.json"))
            {
                QuestsById[Path.GetFileNameWithoutExtension(file)] = JObject.Parse(File.ReadAllText(file));
            }
            foreach (string file in Files(Path.Combine(folder, "HeroChains"), "HeroChain_*.json"))
            {
                string heroId = Path.GetFileNameWithoutExtension(file).Substring("HeroChain_".Length);
                ChainsByHero[heroId] = JArray.Parse(File.ReadAllText(file)).OfType<JObject>().ToList();
            }
        }

        /// <summary>
        /// The normal quests, in id order.
        /// </summary>
        public IEnumerable<string> GetAwardableQuestIds()
        {
            return QuestsById.Where(q => !(q.Value["QuestEvents"] as JArray ?? new JArray())
                .Any(e => ((string)e["$type"] ?? string.Empty).EndsWith(FEATURE_UNLOCK_EVENT))).Select(q => q.Key);
        }

        public IEnumerable<string> GetChainHeroIds()
        {
            return ChainsByHero.Keys;
        }

        /// <summary>
        /// The quest after questId in the hero's chain (the first one for null), or null after the
        /// last.
        /// </summary>
        public string GetNextChainQuest(string heroId, string questId)
        {
            List<JObject> chain;
            if (!ChainsByHero.TryGetValue(heroId, out chain))
            {
                return null;
            }
            int index = questId == null ? 0 : chain.FindIndex(q => (string)q["Id"] == questId) + 1;
            return index > 0 || questId == null ? (string)chain.ElementAtOrDefault(index)?["Id"] : null;
        }

        /// <summary>
        /// Empty rewards for a quest that is in no file.
        /// </summary>
        public JObject GetRewards(string questId)
        {
            JObject config;
            JToken rewards = QuestsById.TryGetValue(questId, out config) ? config["Rewards"]
                : ChainsByHero.Values.SelectMany(c => c).FirstOrDefault(q => (string)q["Id"] == questId)?["Rewards"];
            return rewards as JObject ?? new JObject();
        }

        private static IEnumerable<string> Files(string folder, string pattern)
        {
            return Directory.Exists(folder) ? Directory.GetFiles(folder, pattern).OrderBy(f => f, StringComparer.Ordinal) : Enumerable.Empty<string>();
        }
    }
}
