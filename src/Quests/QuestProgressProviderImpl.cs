/*
 * Keeps each quest's progress in two parallel stores, a main holder and a delta holder, and writes
 * both out through their persisters. Creating, clearing and resetting a quest touch both stores.
 * RecordPlayerProgress adds the same amount to each, building a delta entry from the main one when
 * it is missing. Every lookup goes through GetQuestProgression, which scans by quest id and
 * supplies an empty event list on the match. Changes stay in memory until PersistPlayerProgress
 * runs.
 */
using System.Collections.Generic;
using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.Quests
{
    public class QuestProgressProviderImpl : QuestProgressProvider
    {
        private const int FirstClearedUserTag = 7;
        private const int ClearedUserTagLimit = 30;

        [Inject]
        public LocalQuestProgressPersister LocalQuestProgressPersister { private get; set; }

        [Inject]
        public LocalQuestProgressDeltaPersister LocalQuestProgressDeltaPersister { private get; set; }

        [Inject]
        public QuestProgressHolder QuestProgressHolder { private get; set; }

        [Inject]
        public QuestProgressDeltaHolder QuestProgressDeltaHolder { private get; set; }

        [Inject]
        public UserService UserService { private get; set; }

        public QuestProgress GetAllPlayerProgress()
        {
            return QuestProgressHolder.GetProgress();
        }

        /// <summary>
        /// Linear scan that returns the first progression whose quest id matches, or null, so a
        /// later entry with the same id is never reached. A null event list is replaced with an
        /// empty one, letting callers Find and Add without checks. A null playerProgress throws.
        /// </summary>
        public QuestProgression GetQuestProgression(string questId, QuestProgress playerProgress)
        {
            for (int i = 0; i < playerProgress.Progression.Count; i++)
            {
                QuestProgression progression = playerProgress.Progression[i];
                if (progression.QuestData.Id == questId)
                {
                    if (progression.EventProgressions == null)
                    {
                        progression.EventProgressions = new List<QuestEventProgression>();
                    }
                    return progression;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the live event list of the main holder, so editing it changes held progress;
        /// null when the quest has no progression.
        /// </summary>
        public List<QuestEventProgression> GetPlayerQuestProgress(string questId)
        {
            QuestProgression progression = GetQuestProgression(questId, QuestProgressHolder.GetProgress());
            if (progression != null)
            {
                return progression.EventProgressions;
            }
            return null;
        }

        /// <summary>
        /// A quest with no progression reports Complete, so an unknown id reads as finished.
        /// </summary>
        public QuestProgression.ProgressionState GetPlayerQuestProgressionState(string questId)
        {
            QuestProgression progression = GetQuestProgression(questId, QuestProgressHolder.GetProgress());
            if (progression != null)
            {
                return progression.State;
            }
            return QuestProgression.ProgressionState.Complete;
        }

        /// <summary>
        /// Only the main holder changes; the delta holder keeps its state, and an unknown id is
        /// ignored.
        /// </summary>
        public void SetQuestProgressionState(string questId, QuestProgression.ProgressionState progressState)
        {
            QuestProgression progression = GetQuestProgression(questId, QuestProgressHolder.GetProgress());
            if (progression != null)
            {
                progression.State = progressState;
            }
        }

        public void MarkRewardsDisplayed(string questId)
        {
            QuestProgression progression = GetQuestProgression(questId, QuestProgressHolder.GetProgress());
            if (progression != null)
            {
                progression.RewardDisplayed = true;
            }
        }

        /// <summary>
        /// An unknown id counts as displayed, in line with the Complete default above.
        /// </summary>
        public bool HasBeenDisplayed(string questId)
        {
            QuestProgression progression = GetQuestProgression(questId, QuestProgressHolder.GetProgress());
            return progression == null || progression.RewardDisplayed;
        }

        /// <summary>
        /// Adds the quest to both holders; a holder that already has it is left as is, so repeated
        /// calls add no duplicates.
        /// </summary>
        public void CreateQuestProgression(ClientQuestData questData)
        {
            CreateQuestProgression(questData, QuestProgressHolder.GetProgress());
            CreateQuestProgression(questData, QuestProgressDeltaHolder.GetProgress());
        }

        /// <summary>
        /// Returns the existing progression when present, otherwise appends a new InProgress one.
        /// Its event list is not set here; a later GetQuestProgression lookup replaces a null list.
        /// </summary>
        private QuestProgression CreateQuestProgression(ClientQuestData questData, QuestProgress playerProgress)
        {
            QuestProgression progression = GetQuestProgression(questData.Id, playerProgress);
            if (progression == null)
            {
                progression = new QuestProgression
                {
                    QuestData = questData,
                    State = QuestProgression.ProgressionState.InProgress
                };
                playerProgress.Progression.Add(progression);
            }
            return progression;
        }

        /// <summary>
        /// If the main holder lacks the quest, only an existing delta entry receives the amount. If
        /// only the delta lacks it, a delta entry is created from the main one's quest data first.
        /// Example: main event at 3, no delta entry, progress 2 gives main 5 and delta 2.
        /// </summary>
        public void RecordPlayerProgress(string questId, string eventId, int progress)
        {
            QuestProgression progression = GetQuestProgression(questId, QuestProgressHolder.GetProgress());
            RecordIndividualQuestProgress(eventId, progress, progression);

            QuestProgression deltaProgression = GetQuestProgression(questId, QuestProgressDeltaHolder.GetProgress());
            if (deltaProgression == null && progression != null)
            {
                deltaProgression = CreateQuestProgression(progression.QuestData, QuestProgressDeltaHolder.GetProgress());
            }
            RecordIndividualQuestProgress(eventId, progress, deltaProgression);
        }

        private void RecordIndividualQuestProgress(string eventId, int progress, QuestProgression individualQuestProgress)
        {
            if (individualQuestProgress == null)
            {
                return;
            }

            // Events match by exact name. A missing event is appended starting from its default
            // progress, and the amount is then added, so a negative amount lowers the total.
            QuestEventProgression eventProgression = individualQuestProgress.EventProgressions.Find(evt => evt.EventName == eventId);
            if (eventProgression == null)
            {
                eventProgression = new QuestEventProgression { EventName = eventId };
                individualQuestProgress.EventProgressions.Add(eventProgression);
            }
            eventProgression.Progress += progress;
        }

        /// <summary>
        /// Main is written before delta. Only this method and UnsafeClearAllProgress write the
        /// holders out.
        /// </summary>
        public void PersistPlayerProgress()
        {
            LocalQuestProgressPersister.Write(QuestProgressHolder.GetProgress());
            LocalQuestProgressDeltaPersister.Write(QuestProgressDeltaHolder.GetProgress());
        }

        /// <summary>
        /// Empties both holders and their stored copies. It also zeroes user tags 7 through 29;
        /// the upper bound is exclusive.
        /// </summary>
        public void UnsafeClearAllProgress()
        {
            QuestProgressHolder.ClearProgress();
            QuestProgressDeltaHolder.ClearProgress();
            // Persisting right after clearing empties the stored copies as well as memory.
            PersistPlayerProgress();
            for (int tag = FirstClearedUserTag; tag < ClearedUserTagLimit; tag++)
            {
                UnsafeSetTagValue((UserTag)tag, 0);
            }
        }

        /// <summary>
        /// Tag receives the difference from the current value rather than the target: current 5 and
        /// target 0 pass -5. Save runs after every tag, so the clearing loop saves 23 times.
        /// </summary>
        private void UnsafeSetTagValue(UserTag userTag, int value)
        {
            int currentValue = UserService.GetTagValue(userTag);
            UserService.Tag(userTag, value - currentValue);
            UserService.Save();
        }

        /// <summary>
        /// Removes the quest from each holder independently; a holder without it is skipped.
        /// </summary>
        public void ClearProgress(string questId)
        {
            ClearProgress(questId, QuestProgressHolder.GetProgress());
            ClearProgress(questId, QuestProgressDeltaHolder.GetProgress());
        }

        private void ClearProgress(string questId, QuestProgress playerProgress)
        {
            QuestProgression progression = GetQuestProgression(questId, playerProgress);
            if (progression != null)
            {
                playerProgress.Progression.Remove(progression);
            }
        }

        public void ResetLocalFeatureUnlockProgress(string questId)
        {
            ResetLocalFeatureUnlockProgress(questId, QuestProgressHolder.GetProgress());
            ResetLocalFeatureUnlockProgress(questId, QuestProgressDeltaHolder.GetProgress());
        }

        /// <summary>
        /// Zeroes each event's progress but keeps the events themselves, the state and the reward
        /// flag; unknown ids are skipped.
        /// </summary>
        private void ResetLocalFeatureUnlockProgress(string questId, QuestProgress playerProgress)
        {
            QuestProgression progression = GetQuestProgression(questId, playerProgress);
            if (progression != null)
            {
                for (int i = 0; i < progression.EventProgressions.Count; i++)
                {
                    progression.EventProgressions[i].Progress = 0;
                }
            }
        }
    }
}
