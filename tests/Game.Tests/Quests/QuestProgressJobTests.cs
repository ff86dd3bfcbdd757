using System.Collections.Generic;
using System.Linq;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Records;
using BravoNor.Game;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Quests;
using UnityEngine;
using Xunit;
using ProgressionState = BravoNor.Engine.Data.QuestProgression.ProgressionState;

namespace Game.Tests.Quests
{
    [Collection("Engine")]
    public class QuestProgressJobTests
    {
        private class RecordingAchievements : AchievementManager
        {
            public readonly List<Achievement> Unlocked = new List<Achievement>();

            public override void Unlock(Achievement achievement)
            {
                Unlocked.Add(achievement);
            }
        }

        [Fact]
        public void ReachingThePvpRankCompletesTheQuestQueuesItsPopupAndUnlocksItsAchievement()
        {
            using (var context = QuestJobContext.Create())
            {
                var achievements = new RecordingAchievements();
                context.injectionBinder.Bind<AchievementManager>().ToValue(achievements);
                var quest = new GameObject("Q_ReachRank1").AddComponent<QuestComponent>();
                var mapping = ScriptableObject.CreateInstance<QuestAchievementMappingList>();
                mapping.Mappings = new List<QuestToAchievementMapping> { new QuestToAchievementMapping { Quest = quest, Achievement = Achievement.MeVsYou } };
                context.Get<QuestAchievementMonitor>().SetQuestAchievementMapping(mapping);
                Assert.True(context.SyncQuests());
                Assert.Contains("Q_ReachRank1", context.Get<QuestProvider>().GetActiveQuests());

                context.Get<ProgressPvpRankQuestsSignal>().Dispatch(0);
                Assert.Equal(ProgressionState.InProgress, context.Get<QuestProgressUtils>().GetUpdatedProgressionState("Q_ReachRank1"));
                context.Get<ProgressPvpRankQuestsSignal>().Dispatch(1);

                Assert.Equal(ProgressionState.Completed, context.Get<QuestProgressProvider>().GetPlayerQuestProgressionState("Q_ReachRank1"));
                Assert.Equal(new[] { Achievement.MeVsYou }, achievements.Unlocked);
                context.Get<QueueQuestPopupsFromCondensedQuestRecordHistorySignal>().Dispatch(new QueuePopupsFromRecordHistoryParams { QueueNonHeroQuests = true });
                var queue = context.Get<QuestPopupQueue>();
                var popups = new List<QuestPopupConfig>();
                while (!queue.IsEmpty())
                {
                    popups.Add(queue.Pop());
                }
                QuestPopupConfig popup = popups.Single(p => p.QuestId == "Q_ReachRank1");
                Assert.Equal(QuestPopupTypeViewArg.QuestPopupType.Completed, popup.QuestPopupType);
                Assert.Equal(new[] { 0, 1, 1 }, new[] { popup.InitialProgress, popup.FinalProgress, popup.GoalProgress });
                Assert.Equal(25, popup.Reward.gems);
            }
        }

        [Fact]
        public void CheatCompletedQuestIsTurnedInAndItsRewardsReachTheInventory()
        {
            using (var context = QuestJobContext.Create())
            {
                Assert.True(context.SyncQuests());
                bool redeemed = false;
                context.Get<QuestRedemptionCompletedSignal>().AddListener(() => redeemed = true);

                context.Get<CheatCompleteQuestSignal>().Dispatch("Q_ReachRank1");

                Assert.True(context.RunUntil(() => redeemed));
                Assert.DoesNotContain("Q_ReachRank1", context.Get<QuestProvider>().GetActiveQuests());
                Assert.Equal(25, (int)context.Server.Player.Inventory["gemsEarned"]);
                Assert.Equal(1, context.Get<UserService>().GetTagValue(UserTag.TotalQuestCompletions));
                var inventory = context.Get<PlayerInventoryHolder>();
                Assert.True(context.RunUntil(() => inventory.GetLocalPlayerInventory().GemsEarned == 25));
            }
        }

        [Fact]
        public void WonMatchesProgressTheWinQuestThroughTheMatchsRecordProcessor()
        {
            using (var context = QuestJobContext.Create())
            {
                Assert.True(context.SyncQuests());
                context.Get<QuestProvider>().DebugCheatAssignQuest("Q_WinGames");
                Assert.True(context.RunUntil(() => context.Get<QuestProvider>().IsActive("Q_WinGames")));
                context.injectionBinder.Bind<EntityModel>().ToSingleton();
                context.injectionBinder.Bind<GameModel>().ToSingleton();
                context.injectionBinder.Bind<WinCriteriaQuestEventRecordProcessorFactory>().ToSingleton();
                context.injectionBinder.Bind<WinCriteriaQuestEventRecordProcessor>();
                context.Get<GameModel>().LocalPlayerId = 1;
                var config = context.Get<QuestDataService>().GetQuest("Q_WinGames").QuestEvents.Single();
                var records = new GameEventRecordProcessor();
                records.AddProcessor(context.Get<WinCriteriaQuestEventRecordProcessorFactory>().CreateProcessor(config));

                foreach (int loser in new[] { 2, 1, 2 })
                {
                    records.ProcessRecord(new DataBagRecord(RecordType.GAME_OVER).Set(RecordKey.ENTITY_ID, loser));
                }

                Assert.Equal(2, context.Get<QuestProgressUtils>().GetTotalQuestProgress("Q_WinGames"));
                Assert.Equal(ProgressionState.Completed, context.Get<QuestProgressProvider>().GetPlayerQuestProgressionState("Q_WinGames"));
            }
        }
    }
}
