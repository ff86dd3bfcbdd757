using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// One quest's progress per event, in the order of the quest's events.
    /// </summary>
    public class IndividualQuestProgressDto
    {
        public string QuestId;
        public List<int> Progress = new List<int>();
    }
}
