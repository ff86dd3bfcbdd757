using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// Quest progress sent to the server.
    /// </summary>
    public class QuestProgressDto
    {
        public List<IndividualQuestProgressDto> QuestProgress = new List<IndividualQuestProgressDto>();
    }
}
