/*
 * Answers feature-unlock quest questions from a configured quest mapping list combined with
 * per-user tags. Each lookup returns an empty or zero result until
 * ConfigureFeatureUnlockProgression has supplied the mapping list. A quest counts as completed
 * when its QuestCompleted tag is above zero, and RecordFeatureUnlocked sets that tag. The
 * game-over model below holds the old and new quest snapshots that the rollup generator and the
 * pack reward lookup read.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Quests
{
    public class UserBasedFeatureUnlockUtils : FeatureUnlockUtils
    {
        /// <summary>
        /// These quest ids are also the tag keys for the zombie HQ and mulligan unlock checks.
        /// </summary>
        public const string F_UNLOCK_ZOMBIE_HQ = "F_UnlockZombieHQ";
        public const string F_UNLOCK_MULLIGAN = "F_UnlockMulligan";
        
        [Inject]
        public Progression.ProgressionUtility ProgressionUtility { private get; set; }

        [Inject]
        public UserService UserService { private get; set; }

        /// <summary>
        /// Null until configured; until then the lookups return 0, an empty list or empty strings.
        /// </summary>
        private FeatureUnlockQuestProgression FeatureUnlockQuestProgression;

        public void ConfigureFeatureUnlockProgression(FeatureUnlockQuestProgression featureUnlockProgression)
        {
            this.FeatureUnlockQuestProgression = featureUnlockProgression;
        }

        /// <summary>
        /// The loop has no break, so if the same id is mapped twice, the last mapping's value wins;
        /// an unknown id gives 0.
        /// </summary>
        public virtual int GetGamesPlayedToShowForQuest(string questId)
        {
            int gamesPlayedToShow = 0;
            if (FeatureUnlockQuestProgression == null)
            {
                return gamesPlayedToShow;
            }

            foreach (FeatureUnlockQuestProgression.FeatureUnlockQuestMapping questMapping in FeatureUnlockQuestProgression.Quests)
            {
                if (questMapping.QuestId == questId)
                {
                    gamesPlayedToShow = questMapping.GamesPlayedToShow;
                }
            }

            return gamesPlayedToShow;
        }

        /// <summary>
        /// Walks the mappings in list order and stops once MaxActiveQuests ids are collected. For
        /// example, with 5 completed games, max 2, and mappings A (show at 0), B (show at 3,
        /// depends on A) and C (show at 4): if A is not completed, the result is A and C; if A is
        /// completed, it is B and C.
        /// </summary>
        public virtual List<string> GetFeatureUnlockAvailableQuests()
        {
            var availableQuests = new List<string>();
            if (FeatureUnlockQuestProgression == null || ProgressionUtility == null)
            {
                return availableQuests;
            }

            if (FeatureUnlockQuestProgression.QuestsEnabled)
            {
                int numberOfCompletedGames = ProgressionUtility.GetCompletedGameCount();
                for (int i = 0; i < FeatureUnlockQuestProgression.Quests.Count && availableQuests.Count < FeatureUnlockQuestProgression.MaxActiveQuests; i++)
                {
                    FeatureUnlockQuestProgression.FeatureUnlockQuestMapping questMapping = FeatureUnlockQuestProgression.Quests[i];
                    if (questMapping.GamesPlayedToShow <= numberOfCompletedGames && !IsFeatureUnlockQuestCompleted(questMapping.QuestId))
                    {
                        if (questMapping.IsDependsOnPrevious)
                        {
                            // Depends on list order: the mapping just before this one in the list
                            // is its prerequisite.
                            FeatureUnlockQuestProgression.FeatureUnlockQuestMapping previousQuestMapping = FeatureUnlockQuestProgression.Quests[i - 1];
                            // A dependent quest is added only once the quest before it is
                            // completed.
                            if (IsFeatureUnlockQuestCompleted(previousQuestMapping.QuestId))
                            {
                                availableQuests.Add(questMapping.QuestId);
                            }
                        }
                        else
                        {
                            availableQuests.Add(questMapping.QuestId);
                        }
                    }
                }
            }

            return availableQuests;
        }
        
        /// <summary>
        /// Lists every configured quest not yet completed, with no limit on games played or active
        /// count; the list is empty when quests are disabled.
        /// </summary>
        public virtual List<string> GetAllNotUnlockedFeatureUnlockQuests()
        {
            var notUnlockedFeatureQuests = new List<string>();
            if (FeatureUnlockQuestProgression == null || ProgressionUtility == null)
            {
                return notUnlockedFeatureQuests;
            }

            if (FeatureUnlockQuestProgression.QuestsEnabled)
            {
                foreach (FeatureUnlockQuestProgression.FeatureUnlockQuestMapping questMapping in FeatureUnlockQuestProgression.Quests)
                {
                    if (!IsFeatureUnlockQuestCompleted(questMapping.QuestId))
                    {
                        notUnlockedFeatureQuests.Add(questMapping.QuestId);
                    }
                }
            }

            return notUnlockedFeatureQuests;
        }

        /// <summary>
        /// Any value above zero counts as completed, and RecordFeatureUnlocked writes 1.
        /// </summary>
        private bool IsFeatureUnlockQuestCompleted(string questId)
        {
            return UserService.GetTagValue(DynamicTagType.QuestCompleted, questId) > 0;
        }
        
        /// <summary>
        /// The first matching mapping supplies both strings; an unknown id leaves both outputs
        /// empty.
        /// </summary>
        public virtual void GetToastMessageAndImage(string questId, out string toastMessage, out string toastImageName)
        {
            toastMessage = string.Empty;
            toastImageName = string.Empty;

            if (FeatureUnlockQuestProgression == null)
            {
                return;
            }

            foreach (var questMapping in FeatureUnlockQuestProgression.Quests)
            {
                if (questMapping.QuestId == questId)
                {
                    toastMessage = questMapping.ToastMessage;
                    toastImageName = questMapping.ToastImageName;
                    break;
                }
            }
        }

        /// <summary>
        /// Unlike GetGamesPlayedToShowForQuest, this stops at the first match; an unknown id gives
        /// 0.
        /// </summary>
        public virtual int GetQuestFunnelNumber(string questId)
        {
            int funnelNumber = 0;

            if (FeatureUnlockQuestProgression == null)
            {
                return funnelNumber;
            }

            foreach (var questMapping in FeatureUnlockQuestProgression.Quests)
            {
                if (questMapping.QuestId == questId)
                {
                    funnelNumber = questMapping.FunnelNumber;
                    break;
                }
            }

            return funnelNumber;
        }

        public virtual void RecordFeatureUnlocked(string questId)
        {
            UserService.Tag(DynamicTagType.QuestCompleted, questId, 1);
        }

        public virtual bool IsPlantHqUnlocked()
        {
            // Plant HQ counts as unlocked as soon as the competitive onboarding tag is 1 or more.
            return !CheckForTagNotPresent(UserTag.Competitve_Onboarding_Complete);
        }

        /// <summary>
        /// A tag value below 1 counts as absent, so 0 and negative values both count as not set.
        /// </summary>
        private bool CheckForTagNotPresent(UserTag tag)
        {
            return UserService.GetTagValue(tag) < 1;
        }
        
        /// <summary>
        /// The unlock sequence is shown only while the reveal tag is still unset, so it plays once
        /// after zombie HQ unlocks.
        /// </summary>
        public virtual bool ShouldShowZombieHqUnlockSequence()
        {
            return IsZombieHqUnlocked() && CheckForTagNotPresent(UserTag.Completed_ZombieHQ_Revealed_In_Game_Over);
        }

        public virtual bool IsZombieHqUnlocked()
        {
            return IsFeatureUnlockQuestCompleted(F_UNLOCK_ZOMBIE_HQ);
        }

        /// <summary>
        /// Remaining games until the unlock: games-to-show plus the extra games tag, minus
        /// completed games. For example, 10 + 2 − 7 = 5; the result goes negative once completed
        /// games pass the total.
        /// </summary>
        public virtual int GetZombieHqUnlockCount()
        {
            int gamesPlayedToShow = GetGamesPlayedToShowForQuest(F_UNLOCK_ZOMBIE_HQ);
            int extraGames = UserService.GetTagValue(DynamicTagType.Quest_Games_Played_To_Unlock, F_UNLOCK_ZOMBIE_HQ);

            int totalGamesToUnlock = gamesPlayedToShow + extraGames;
            totalGamesToUnlock -= this.ProgressionUtility.GetCompletedGameCount();
            return totalGamesToUnlock;
        }
        
        /// <summary>
        /// Each unlock choice is offered after its hero quest completes and until its own tag is
        /// set.
        /// </summary>
        public virtual bool ShouldShowFirstZombieUnlockChoice()
        {
            return IsFeatureUnlockQuestCompleted("F_UnlockZombieHero2") 
                && CheckForTagNotPresent(UserTag.Completed_Zombie_First_Unlock_Choice);
        }

        public virtual bool ShouldShowSecondZombieUnlockChoice()
        {
            return IsFeatureUnlockQuestCompleted("F_UnlockZombieHero3") 
                && CheckForTagNotPresent(UserTag.Completed_Zombie_Second_Unlock_Choice);
        }

        public virtual bool ShouldShowFirstPlantUnlockChoice()
        {
            return IsFeatureUnlockQuestCompleted("F_UnlockPlantHero2") 
                && CheckForTagNotPresent(UserTag.Completed_First_Unlock_Choice);
        }

        public virtual bool ShouldShowSecondPlantUnlockChoice()
        {
            return IsFeatureUnlockQuestCompleted("F_UnlockPlantHero3") 
                && CheckForTagNotPresent(UserTag.Onboarding_Quest_Unlock_Third_Choice_Played);
        }

        public virtual bool IsMulliganUnlocked()
        {
            return IsFeatureUnlockQuestCompleted(F_UNLOCK_MULLIGAN);
        }
    }


    /// <summary>
    /// Holds quest snapshots from before and after a game; the rollup generator pairs entries from
    /// the two lists by quest id.
    /// </summary>
    public class GameOverQuestProgressModel
    {
        public struct QuestProgressInfo
        {
            public string QuestId;
            public int Progress;
            public BravoNor.Engine.Data.QuestProgression.ProgressionState State;
            public QuestReward QuestReward;
            /// <summary>
            /// A non-empty value marks a hero quest, and the rollup generator skips those.
            /// </summary>
            public string HeroIdIfHeroQuest;
        }

        public List<QuestProgressInfo> OldQuestProgress = new List<QuestProgressInfo>();
        public List<QuestProgressInfo> NewQuestProgress = new List<QuestProgressInfo>();

        /// <summary>
        /// Collects pack rewards only from quests whose new state is exactly Complete, so
        /// CompleteNewlyUnlocked adds none. For example, two completed quests with packs [a] and
        /// [b, c] give [a, b, c].
        /// </summary>
        public virtual List<string> FindPackRewardsFromCompletedQuests()
        {
            List<string> packRewards = new List<string>();

            foreach (QuestProgressInfo info in NewQuestProgress)
            {
                var currentQuestState = info.State;
                var isQuestNowCompleted = currentQuestState == Engine.Data.QuestProgression.ProgressionState.Complete;
                if (isQuestNowCompleted)
                {
                    packRewards.AddRange(info.QuestReward.pack);
                }
            }

            return packRewards;
        }
    }
}
