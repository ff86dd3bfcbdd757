/*
 * Converts quest event data into a QuestEventConfig.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Quests.QuestConstraints;

namespace BravoNor.Quests
{
    public interface QuestEventData {
        QuestEventConfig ToQuestEventConfig();
    }
}
