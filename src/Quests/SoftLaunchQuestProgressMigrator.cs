/*
 * Migrates quest progress into user tags in two independent passes. MigrateLinearQuests runs once
 * per user, guarded by a finished tag. For each linear quest tag the user holds, it marks every
 * legacy quest mapped to that tag as completed, then sets the finished tag and saves.
 * MigrateFeatureUnlockQuests has no such guard: it walks all stored quest progress and copies a
 * feature unlock quest's registered progress and Completed state into tags the user lacks. It
 * saves only when a tag was written.
 */
using System.Collections.Generic;
using BravoNor.Engine.Data;
using static BravoNor.Engine.Data.QuestProgression;
using BravoNor.Game;
using BravoNor.Identity;

namespace BravoNor.Quests
{
    public class SoftLaunchQuestProgressMigrator : QuestProgressMigrator
    {
        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public QuestProgressProvider QuestProgressProvider { private get; set; }

        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }

        [Inject]
        public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }

        [Inject]
        public HeroesQuestSettings HeroesQuestSettings { private get; set; }

        public virtual void MigrateLinearQuests()
        {
            // A positive finished tag means an earlier run completed, so the whole pass is
            // skipped.
            if (this.UserService.GetTagValue(UserTag.QuestProgressMigrationFinished) > 0)
            {
                return;
            }

            LinearQuestProgression settings = HeroesQuestSettings.GetActiveLocalQuestProgression();

            // Visits each enum value from QuestFirstDay up to but not including TotalTagCount;
            // only tags with a positive value take part.
            for (UserTag tag = UserTag.QuestFirstDay; tag < UserTag.TotalTagCount; tag++)
            {
                if (this.UserService.GetTagValue(tag) <= 0)
                {
                    continue;
                }

                // One linear tag may correspond to multiple legacy quests
                IEnumerable<string> legacyQuestIds = FindLegacyQuestIds(tag, settings);
                foreach (string legacyQuestId in legacyQuestIds)
                {
                    // Permanently mark the legacy quests as completed
                    this.UserService.Tag(DynamicTagType.LegacyQuestCompleted, legacyQuestId, 1);
                }
            }

            // The finished tag is written only after all legacy tags, and Save persists them
            // together.
            this.UserService.Tag(UserTag.QuestProgressMigrationFinished, 1);
            this.UserService.Save();
        }

        /// <summary>
        /// Collects the quest names mapped to the given tag. A tag with no mapping gives an empty
        /// list, so nothing is tagged for it.
        /// </summary>
        private IEnumerable<string> FindLegacyQuestIds(UserTag linearTag, LinearQuestProgression progression)
        {
            var ret = new List<string>();
            foreach (var mapping in progression.LegacyQuests)
            {
                if (mapping.Tag == linearTag)
                {
                    ret.Add(mapping.Quest.name);
                }
            }

            return ret;
        }

        public void MigrateFeatureUnlockQuests()
        {
            bool shouldSave = false;

            QuestProgress allQuestProgress = this.QuestProgressProvider.GetAllPlayerProgress();
            foreach (QuestProgression questProgress in allQuestProgress.Progression)
            {
                string questId = questProgress.QuestData.Id;
                if (this.QuestDefinitionUtils.IsFeatureUnlockQuest(questId))
                {
                    // The |= keeps shouldSave true once any quest migrates, and it does not
                    // short-circuit, so both migrations always run.
                    shouldSave |= MigrateProgressData(questProgress, questId);

                    // We don't migrate state.
                    // Only completion state is saved to the server. Selecting hero doesn't always reach the server.
                    shouldSave |= MigrateCompletionData(questId);
                }
            }

            if (shouldSave)
            {
                this.UserService.Save();
            }
        }

        private bool MigrateProgressData(QuestProgression questProgress, string questId)
        {
            bool hasMigratedData = false;

            // Copies only a FeatureUnlock event with positive progress, and only while the quest
            // has no positive progress tag. Example: progress 3 with tag 0 writes 3; a later
            // FeatureUnlock entry in the same quest is skipped because the tag is reread and is
            // now 3.
            for (int i = 0; i < questProgress.EventProgressions.Count; i++)
            {
                string eventName = questProgress.EventProgressions[i].EventName;
                int progress = questProgress.EventProgressions[i].Progress;

                bool isFeatureUnlockedEvent = eventName == "FeatureUnlock";
                bool hasRegisteredProgress = progress > 0;
                bool hasProgressTag = this.UserService.GetTagValue(DynamicTagType.QuestProgress, questId) > 0;

                if (isFeatureUnlockedEvent && hasRegisteredProgress && !hasProgressTag)
                {
                    this.UserService.Tag(DynamicTagType.QuestProgress, questId, progress);
                    hasMigratedData = true;
                }
            }

            return hasMigratedData;
        }

        /// <summary>
        /// Writes a completion tag of 1 when the quest is Completed and has no positive completion
        /// tag. Running it again changes nothing and returns false.
        /// </summary>
        private bool MigrateCompletionData(string questId)
        {
            bool hasMigratedData = false;

            // Only a Completed state counts as completion for migration here.
            bool canMigrateCompletionData = this.QuestProgressUtils.GetUpdatedProgressionState(questId) == ProgressionState.Completed;
            bool hasCompletionTag = this.UserService.GetTagValue(DynamicTagType.QuestCompleted, questId) > 0;

            if (canMigrateCompletionData && !hasCompletionTag)
            {
                this.UserService.Tag(DynamicTagType.QuestCompleted, questId, 1);
                hasMigratedData = true;
            }

            return hasMigratedData;
        }
    }
}
