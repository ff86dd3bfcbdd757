/*
 * Classifies quests from their configs and client records. It resolves a quest's type, detects
 * feature-unlock quests, sums event goals, checks membership in the active linear progression, and
 * decides whether completing a quest starts the toast queue. Id-based lookups go through
 * QuestDataService, and the string-id overload of IsFeatureUnlockQuest delegates to the
 * config-based one.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Engine.Data;
using BravoNor.Game;
using strange.extensions.injector.api;
using QuestType = BravoNor.Engine.Data.QuestType;

namespace BravoNor.Quests
{
    public class QuestDefinitionUtils
    {
        [Inject] public QuestDataService QuestDataService { private get; set; }

        [Inject] public HeroesQuestSettings HeroesQuestSettings { private get; set; }

        public QuestType GetAccurateQuestType(ClientQuestData questData)
        {
            // INVALID marks records that were stored without a type, so the type is re-derived
            // from the quest itself.
            if (questData.QuestType == QuestType.INVALID)
            {
                return GetQuestTypeForOldSerializedClientQuest(questData);
            }

            return questData.QuestType;
        }

        /// <summary>
        /// The checks run in this order: random first, then feature unlock, else SEASONAL. A random
        /// quest that also has a feature-unlock event therefore still comes out RANDOM, and HERO is
        /// never produced here.
        /// </summary>
        private QuestType GetQuestTypeForOldSerializedClientQuest(ClientQuestData questData)
        {
            if (questData.IsRandomQuest())
            {
                return QuestType.RANDOM;
            }

            if (IsFeatureUnlockQuest(questData.Id))
            {
                return QuestType.FEATURE_UNLOCK;
            }

            return QuestType.SEASONAL;
        }

        public virtual bool IsFeatureUnlockQuest(string questId)
        {
            QuestConfig quest = QuestDataService.GetQuest(questId);
            // An id with no config gives false instead of reaching the event loop.
            if (quest == null)
            {
                return false;
            }
            return IsFeatureUnlockQuest(quest);
        }

        public virtual bool IsFeatureUnlockQuest(QuestConfig quest)
        {
            // One FeatureUnlockQuestEventConfig among the events is enough; an empty event list
            // gives false.
            foreach (QuestEventConfig evt in quest.QuestEvents)
            {
                FeatureUnlockQuestEventConfig featureUnlockQuestEvent = evt as FeatureUnlockQuestEventConfig;

                if (featureUnlockQuestEvent != null)
                {
                    return true;
                }
            }
            return false;
        }

        public virtual int GetTotalQuestGoal(string questId)
        {
            QuestConfig quest = QuestDataService.GetQuest(questId);
            int goal = GetTotalQuestGoalForConfig(quest);
            return goal;
        }

        /// <summary>
        /// Adds each event's goal, so events with goals 3 and 5 give 8; a quest with no events
        /// gives 0.
        /// </summary>
        private int GetTotalQuestGoalForConfig(QuestConfig quest)
        {
            var goal = 0;
            for (int i = 0; i < quest.QuestEvents.Count; i++)
            {
                goal += quest.QuestEvents[i].GetGoal();
            }
            return goal;
        }

        public virtual bool IsInLinearProgression(string questId)
        {
            LinearQuestProgression linearQuestProgression = HeroesQuestSettings.GetActiveLocalQuestProgression();
            // Compares the id with each QuestComponent's name across every group of the active
            // progression; the first match returns.
            foreach (LinearQuestProgression.LinearQuestMapping2 quest2 in linearQuestProgression.Quests2)
            {
                foreach (QuestComponent quest in quest2.QuestList)
                {
                    if (quest.name == questId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A quest with any event that could finish in combat returns false, so only quests
        /// completable solely outside combat start the toast queue.
        /// </summary>
        public bool DoesQuestCompletionStartQuestToastQueue(string questId)
        {
            return !CanBeCompletedInCombat(questId);
        }

        private bool CanBeCompletedInCombat(string questId)
        {
            QuestConfig quest = QuestDataService.GetQuest(questId);
            foreach (QuestEventConfig eventConfig in quest.QuestEvents)
            {
                if (eventConfig.CouldBeCompletedInCombat())
                {
                    return true;
                }
            }
            return false;
        }
    }
}
