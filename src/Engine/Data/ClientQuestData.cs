using System;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// One active quest as the client holds it: its id, type, claim token and rewards. Random quests
    /// are the ones whose id starts with "R_".
    /// </summary>
    [Serializable]
    public class ClientQuestData
    {
        public const string RANDOM_QUEST_PREFIX = "R_";

        public string Id;
        public QuestType QuestType;
        public bool LinearProgression;
        public DateTime UtcStartTime;
        public string Claim;
        public int Reward;
        public QuestReward Rewards;
        public string AssociatedHeroId;

        public bool IsRandomQuest()
        {
            return Id != null && Id.StartsWith(RANDOM_QUEST_PREFIX);
        }
    }
}
