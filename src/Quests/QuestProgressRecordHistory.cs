/*
 * Adds a record of a quest's state and progress before and after a change, together with the goal,
 * the reward and a hero id for hero quests, and lists or clears those records.
 */
using System.Collections.Generic;
using BravoNor.Engine.Data;

namespace BravoNor.Quests
{

    public interface QuestProgressRecordHistory
    {
        void AddRecord(string questId, string heroIdIfHeroQuest,
                       QuestProgression.ProgressionState initialState, int initialProgress,
                       QuestProgression.ProgressionState finalState, int finalProgress,
                       int totalProgressRequiredToComplete, QuestReward questReward);
        List<QuestProgressRecord> GetRecordList();
        void Clear();
    }
}
