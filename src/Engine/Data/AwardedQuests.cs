using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// The quests server's answer: the active quests, each hero's chain by hero id, and when the next
    /// quests come (milliseconds since the Unix epoch).
    /// </summary>
    public class AwardedQuests
    {
        public List<IndividualQuest> Quests = new List<IndividualQuest>();
        public Dictionary<string, HeroQuestChain> Chains = new Dictionary<string, HeroQuestChain>();
        public long NextAvailable;
    }
}
