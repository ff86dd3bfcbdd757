using System.Collections.Generic;
using System.Linq;
using BravoNor.Common;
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
        // The pvp game over (UpdatePvpRankQuestCommand) dispatches the rank signal.
        [Fact]
        public void ReachingThePvpRankCompletesTheQuestQueuesItsPopupAndUnlocksItsAchievement()
        {
            var log = new List<string>();
            Application.LogCallback record = (text, trace, type) => log.Add(text);
            Application.logMessageReceived += record;
            try
            {
                using (AppHost app = QuestApp.Start(QuestApp.TopHud))
                {
                    var mapping = ScriptableObject.CreateInstance<QuestAchievementMappingList>();
                    mapping.Mappings = new List<QuestToAchievementMapping> { new QuestToAchievementMapping { Quest = new GameObject("Q_ReachRank1").AddComponent<QuestComponent>(), Achievement = Achievement.MeVsYou } };
                    app.Get<QuestAchievementMonitor>().SetQuestAchievementMapping(mapping);
                    Assert.Contains("Q_ReachRank1", app.Get<QuestProvider>().GetActiveQuests());

                    app.Get<ProgressPvpRankQuestsSignal>().Dispatch(0);
                    Assert.Equal(ProgressionState.InProgress, app.Get<QuestProgressUtils>().GetUpdatedProgressionState("Q_ReachRank1"));
                    app.Get<ProgressPvpRankQuestsSignal>().Dispatch(1);

                    Assert.Equal(ProgressionState.Completed, app.Get<QuestProgressProvider>().GetPlayerQuestProgressionState("Q_ReachRank1"));
                    Assert.Single(log, line => line.Contains("Unlocked achievement MeVsYou"));
                    app.Get<QueueQuestPopupsFromCondensedQuestRecordHistorySignal>().Dispatch(new QueuePopupsFromRecordHistoryParams { QueueNonHeroQuests = true });
                    var queue = app.Get<QuestPopupQueue>();
                    var popups = new List<QuestPopupConfig>();
                    while (!queue.IsEmpty())
                    {
                        popups.Add(queue.Pop());
                    }
                    QuestPopupConfig popup = popups.Single(p => p.QuestId == "Q_ReachRank1");
                    Assert.Equal(QuestPopupTypeViewArg.QuestPopupType.Completed, popup.QuestPopupType);
                    Assert.Equal(new[] { 0, 1, 1 }, new[] { popup.InitialProgress, popup.FinalProgress, popup.GoalProgress });
                    Assert.Equal(25, popup.Reward.gems);

                    queue.QueuePopup(popup);
                    bool shownAll = false;
                    app.Get<ShowQuestPopupsFromQueueSignal>().Dispatch(() => shownAll = true);
                    QuestPopupView popupView = app.Shown<QuestPopupView>("QuestPopupsScreen");
                    QuestPanelView shown = popupView.Panel;
                    Assert.Equal(new[] { "Ranked Up", "1 / 1", "25" }, new[] { shown.TitleText.text, shown.ProgressText.text, shown.RewardIconViews.Single().RewardText.text });
                    // A tap (the popup's art-wired input) dismisses a completed quest's popup once it waits for input.
                    Assert.True(app.RunUntil(() => { popupView.OnInput(); return shownAll; }));
                    Assert.NotEqual("QuestPopupsScreen", app.TopScreen());
                    Assert.Empty(app.Exceptions);
                }
            }
            finally
            {
                Application.logMessageReceived -= record;
            }
        }

        [Fact]
        public void CheatCompletedQuestIsTurnedInAndItsRewardsReachTheInventory()
        {
            using (AppHost app = QuestApp.Start())
            {
                bool redeemed = false;
                app.Get<QuestRedemptionCompletedSignal>().AddListener(() => redeemed = true);

                app.Get<CheatCompleteQuestSignal>().Dispatch("Q_ReachRank1");

                Assert.True(app.RunUntil(() => redeemed));
                Assert.DoesNotContain("Q_ReachRank1", app.Get<QuestProvider>().GetActiveQuests());
                Assert.Equal(25, (int)app.Server.Player.Inventory["gemsEarned"]);
                Assert.Equal(1, app.Get<UserService>().GetTagValue(BravoNor.Engine.Data.UserTag.TotalQuestCompletions));
                var inventory = app.Get<PlayerInventoryHolder>();
                Assert.True(app.RunUntil(() => inventory.GetLocalPlayerInventory().GemsEarned == 25));
            }
        }
    }
}
