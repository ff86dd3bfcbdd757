/*
 * Combines the stored state from QuestProgressProvider with per-event progress and the quest
 * config to decide whether a quest is still progressable or has reached its goal. Hero and
 * target-hero lookups scan ClientQuestHolder.Quests in order. Linear progression keeps one
 * DynamicUserLQ tag per QuestComponent name; a value of at least 1 counts as complete, and the
 * setter writes 1 or 0.
 */
using System;
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Utilities;
using strange.extensions.injector.api;
using static BravoNor.Engine.Data.DynamicTagType;

namespace BravoNor.Quests
{
    /// <summary>
    /// Derives quest progression state and totals from recorded progress, and reads or overwrites
    /// linear progression stored as DynamicUserLQ user tags.
    /// </summary>
    public class QuestProgressUtils
    {
        [Inject] public QuestProgressProvider QuestProgressProvider { private get; set; }

        [Inject] public QuestProvider QuestProvider { private get; set; }

        [Inject] public QuestDataService QuestDataService { private get; set; }

        [Inject] public ClientQuestHolder ClientQuestHolder { private get; set; }

        [Inject] public UserService UserService { private get; set; }

        [Inject] public HeroesQuestSettings HeroesQuestSettings { private get; set; }

        public virtual bool IsQuestCompleted(string questId)
        {
            QuestProgression.ProgressionState state = QuestProgressProvider.GetPlayerQuestProgressionState(questId);
            return state == QuestProgression.ProgressionState.COMPLETED;
        }

        /// <summary>
        /// COMPLETED, GOAL_REACHED and any other state not listed are not progressable, while
        /// LOCKED is.
        /// </summary>
        public bool IsProgressable(QuestProgression.ProgressionState currentState)
        {
            return currentState == QuestProgression.ProgressionState.NOT_STARTED ||
                   currentState == QuestProgression.ProgressionState.IN_PROGRESS ||
                   currentState == QuestProgression.ProgressionState.LOCKED;
        }


        /// <summary>
        /// True as soon as any active quest's updated state is NOT_STARTED.
        /// </summary>
        public virtual bool HasNewQuests(string playerId)
        {
            List<string> activeQuests = QuestProvider.GetActiveQuests();
            foreach (string activeQuest in activeQuests)
            {
                if (GetUpdatedProgressionState(activeQuest) == QuestProgression.ProgressionState.NOT_STARTED)
                {
                    return true;
                }
            }

            return false;
        }

        public virtual bool CanProgress(string questId)
        {
            QuestProgression.ProgressionState state = GetUpdatedProgressionState(questId);
            return IsProgressable(state);
        }

        /// <summary>
        /// Only progressable states can be upgraded. If progress exists and every configured event
        /// is at or above its goal, GOAL_REACHED is returned while the stored state stays
        /// unchanged. With goals 3 and 2 and progress 3 and 2 the result is GOAL_REACHED; with
        /// progress 3 and 1 the stored state is returned.
        /// </summary>
        public virtual QuestProgression.ProgressionState GetUpdatedProgressionState(string questId)
        {
            QuestProgression.ProgressionState state = QuestProgressProvider.GetPlayerQuestProgressionState(questId);

            if (IsProgressable(state))
            {
                List<QuestEventProgression> progress = QuestProgressProvider.GetPlayerQuestProgress(questId);
                if (progress != null)
                {
                    QuestConfig clientDataFromId = QuestDataService.GetQuest(questId);

                    foreach (QuestEventConfig qEvent in clientDataFromId.QuestEvents)
                    {
                        if (HasIncompleteEvent(progress, qEvent.EventId, qEvent.GetGoal()))
                        {
                            return state;
                        }
                    }

                    // Also reached when the config has no events.
                    return QuestProgression.ProgressionState.GOAL_REACHED;
                }
            }

            return state;
        }

        /// <summary>
        /// Adds the raw progress of every event record without capping it at the goals; the result
        /// is 0 when nothing is recorded.
        /// </summary>
        public virtual int GetTotalQuestProgress(string questId)
        {
            var totalProgress = 0;
            List<QuestEventProgression> progress = QuestProgressProvider.GetPlayerQuestProgress(questId);
            if (progress != null)
            {
                for (int i = 0; i < progress.Count; i++)
                {
                    totalProgress += progress[i].Progress;
                }
            }

            return totalProgress;
        }

        /// <summary>
        /// The first record with this id decides; an unknown id gives false.
        /// </summary>
        public virtual bool IsHeroQuest(string questId)
        {
            for (int i = 0; i < ClientQuestHolder.Quests.Count; i++)
            {
                ClientQuestData clientQuestData = ClientQuestHolder.Quests[i];
                if (clientQuestData.Id == questId)
                {
                    return clientQuestData.QuestType == QuestType.HERO;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the index of the first group in Quests2 where no quest has a tag value of 1 or
        /// more, or -1 when every group has a completed quest. For groups [A,B] and [C] with only B
        /// tagged, the result is 1.
        /// </summary>
        public virtual int GetLinearQuestProgress()
        {
            LinearQuestProgression linearQuestProgression = HeroesQuestSettings.GetActiveLocalQuestProgression();
            for (int i = 0; i < linearQuestProgression.Quests2.Count; i++)
            {
                var questComplete = false;
                foreach (QuestComponent quest in linearQuestProgression.Quests2[i].QuestList)
                {
                    if (UserService.GetTagValue(DynamicUserLQ, quest.name) < 1)
                    {
                        continue;
                    }

                    questComplete = true;
                    break;
                }

                if (!questComplete)
                {
                    return i;
                }
            }

            return -1;
        }


        /// <summary>
        /// An event with no progress record counts as 0, so any positive goal stays incomplete.
        /// When several records share the EventName, the first one is used.
        /// </summary>
        private bool HasIncompleteEvent(List<QuestEventProgression> eventProgressions, string eventId, int goal)
        {
            QuestEventProgression questEventProgression =
                eventProgressions.Find(evt => evt.EventName == eventId);
            var currentEventProgress = questEventProgression == null ? 0 : questEventProgression.Progress;
            return currentEventProgress < goal;
        }

        public virtual string GetTargetHero(string questId)
        {
            for (int i = 0; i < ClientQuestHolder.Quests.Count; i++)
            {
                ClientQuestData clientQuestData = ClientQuestHolder.Quests[i];
                if (clientQuestData.Id == questId)
                {
                    return clientQuestData.AssociatedHeroId;
                }
            }

            // An empty string stands for an id not found in ClientQuestHolder.
            return String.Empty;
        }

        /// <summary>
        /// Sets every quest in groups with an index below progress to 1 and all others to 0.
        /// Progress 2 over three groups marks groups 0 and 1, and GetLinearQuestProgress then
        /// returns 2. Progress 0 or less clears them all.
        /// </summary>
        public virtual void UnsafeSetLinearQuestProgress(int progress)
        {
            LinearQuestProgression linearQuestProgression = HeroesQuestSettings.GetActiveLocalQuestProgression();
            for (int i = 0; i < linearQuestProgression.Quests2.Count; i++)
            {
                foreach (QuestComponent quest in linearQuestProgression.Quests2[i].QuestList)
                {
                    UnsafeSetTagValue(DynamicUserLQ, quest.name, i < progress ? 1 : 0);
                }
            }

            UserService.Save();
        }

        /// <summary>
        /// Tag is given a delta rather than a target value, so the difference from the current
        /// value is applied; current 3 with target 1 gives a delta of -2.
        /// </summary>
        private void UnsafeSetTagValue(DynamicTagType userTag, string tagId, int value)
        {
            int currentAmount = UserService.GetTagValue(userTag, tagId);
            int delta = value - currentAmount;
            UserService.Tag(userTag, tagId, delta);
            UserService.Save();
        }
    }
}
