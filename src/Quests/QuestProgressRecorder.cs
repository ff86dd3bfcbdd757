/*
 * Records one event's progress on a quest and keeps a before and after record of it.
 * RecordQuestProgress reads the quest's state and total progress. It then records the new progress
 * and persists it through RecordProgressAndUpdateState, reads the totals again, and adds a history
 * record with hero, goal and reward. When the quest moves into Completed during this call, the
 * user's last quest completed date is set to the current UTC time and saved.
 */
using static BravoNor.Engine.Data.QuestProgression;
using BravoNor.Identity;
using BravoNor.Utilities;

namespace BravoNor.Quests
{
    public class QuestProgressRecorder
    {
        [Inject]
        public QuestProgressProvider QuestProgressProvider { private get; set; }

        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }

        [Inject]
        public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }

        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public DateTimeFactory DateTimeFactory { private get; set; }

        [Inject]
        public QuestProgressRecordHistory QuestProgressRecordHistory { private get; set; }

        [Inject]
        public QuestProvider QuestProvider { private get; set; }

        /// <summary>
        /// The initial values must be read before recording, because recording changes them. A call
        /// on a quest that was already Completed does not set the completion date again.
        /// </summary>
        public virtual void RecordQuestProgress(string questId, string eventId, int progress)
        {
            ProgressionState initialState = QuestProgressProvider.GetPlayerQuestProgressionState(questId);
            int initialProgress = QuestProgressUtils.GetTotalQuestProgress(questId);

            ProgressionState finalState = RecordProgressAndUpdateState(questId, eventId, progress);
            int finalProgress = QuestProgressUtils.GetTotalQuestProgress(questId);

            string targetHeroId = QuestProgressUtils.GetTargetHero(questId);
            int goalProgress = QuestDefinitionUtils.GetTotalQuestGoal(questId);

            var reward = QuestProvider.GetQuestReward(questId);
            QuestProgressRecordHistory.AddRecord(
                questId, targetHeroId, initialState, initialProgress, finalState, finalProgress, goalProgress, reward);

            // Only the transition into Completed counts. Example: initial InProgress and final
            // Completed updates the date; Completed to Completed does not.
            if (initialState != ProgressionState.Completed && finalState == ProgressionState.Completed)
            {
                UpdateLastQuestCompletedDate();
            }
        }

        /// <summary>
        /// Returns the state it stores, which is only ever Completed or InProgress.
        /// </summary>
        private ProgressionState RecordProgressAndUpdateState(string questId, string eventId, int progress)
        {
            QuestProgressProvider.RecordPlayerProgress(questId, eventId, progress);

            // Updated progression state can be InProgress, Completed, Failed, or TimedOut
            ProgressionState updatedProgressionState = QuestProgressUtils.GetUpdatedProgressionState(questId);

            // If the quest isn't completed, we track progress so the dirty state is InProgress
            if (updatedProgressionState != ProgressionState.Completed)
            {
                updatedProgressionState = ProgressionState.InProgress;
            }

            // The state is set before PersistPlayerProgress so the persisted data already holds
            // it.
            QuestProgressProvider.SetQuestProgressionState(questId, updatedProgressionState);
            QuestProgressProvider.PersistPlayerProgress();

            return updatedProgressionState;
        }

        private void UpdateLastQuestCompletedDate()
        {
            UserService.SetDate(Engine.Data.NamedDates.DateOfLastQuestCompleted, DateTimeFactory.UtcNow());
            UserService.Save();
        }
    }
}
