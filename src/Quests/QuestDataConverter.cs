/*
 * Converts the quest data it holds into a QuestConfig, taking no arguments.
 */
using BravoNor.Core.Data;

namespace BravoNor.Quests
{
    public interface QuestDataConverter
    {
        QuestConfig ToQuestConfig();
    }
}
