/*
 * Holds the ordered quest presentations that the rollup mediator feeds to its controller when it
 * registers.
 */
using System.Collections.Generic;

namespace BravoNor.Quests
{

    public class QuestRollupScreenContext
    {
        public List<QuestRollupQuestPresentation> Presentations = new List<QuestRollupQuestPresentation>();
    }
}
