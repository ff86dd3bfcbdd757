using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// One quest as the server awards it, with its progress per event in the order of the quest's
    /// events.
    /// </summary>
    public class IndividualQuest
    {
        public string Id;
        public string ClaimToken;
        public QuestReward Rewards = new QuestReward();
        public List<int> Progress = new List<int>();
    }
}
