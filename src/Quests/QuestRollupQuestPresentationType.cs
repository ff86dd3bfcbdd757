/*
 * Marks a rolled-up quest as new, progressed or completed.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Quests
{
    public enum QuestRollupQuestPresentationType
    {
        NewQuest, Progressed, Completed
    }
}
