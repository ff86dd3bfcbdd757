/*
 * Collects quest progress records in the order they are added and logs each one on the QUESTS
 * channel as it arrives. Callers read the gathered records through GetRecordList and empty them
 * with Clear.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Data;

namespace BravoNor.Quests
{
    public class HeroesQuestProgressRecordHistory : QuestProgressRecordHistory
    {
        private readonly List<QuestProgressRecord> Records = new List<QuestProgressRecord>();

        /// <summary>
        /// Must be injected before AddRecord runs, because every add writes a debug line through
        /// it.
        /// </summary>
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public void AddRecord(string questId, string heroIdIfHeroQuest, QuestProgression.ProgressionState initialState, int initialProgress, QuestProgression.ProgressionState finalState, int finalProgress, int totalProgressRequiredToComplete, QuestReward questReward)
        {
            Records.Add(new QuestProgressRecord
            {
                QuestId = questId,
                HeroIdIfHeroQuest = heroIdIfHeroQuest,
                InitialState = initialState,
                InitialProgressAmount = initialProgress,
                FinalState = finalState,
                FinalProgressAmount = finalProgress,
                TotalProgressRequiredToComplete = totalProgressRequiredToComplete,
                QuestReward = questReward
            });
            // The message text is built inside a delegate, so the string is produced only when the
            // logger invokes it. It reads the last element, which is the record just added.
            ChannelLogger.LogDebug("QUESTS", new ChannelLogger.MessageCreator(() => "QuestProgressRecordHistory.AddRecord: " + Records[Records.Count - 1]));
        }

        public List<QuestProgressRecord> GetRecordList()
        {
            // Returns the live list rather than a copy, so a caller holding it sees later
            // additions and is emptied by Clear.
            return Records;
        }

        public void Clear()
        {
            Records.Clear();
        }
    }
}
