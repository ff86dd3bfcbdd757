/*
 * Drives quest progress end to end inside a started app host: a pvp rank signal completes a quest,
 * an AI-played campaign match moves two quests, and a cheat completion redeems a quest into the
 * inventory. Each test starts its own host, fetches services by type with app.Get and pumps frames
 * with RunUntil until a condition holds, so an assertion after a RunUntil sees state the host
 * produced over later frames. The first test also listens to Unity's log, because the achievement
 * unlock shows up there as a message.
 */
using System.Collections.Generic;
using System.Linq;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Progression;
using BravoNor.Quests;
using UnityEngine;
using Xunit;
using ProgressionState = BravoNor.Engine.Data.QuestProgression.ProgressionState;

namespace Game.Tests.Quests
{
    /// <summary>
    /// The shared xUnit "Engine" collection keeps these tests from running in parallel with other
    /// tests in that collection.
    /// </summary>
    [Collection("Engine")]
    public class QuestProgressJobTests
    {
        // The pvp game over (UpdatePvpRankQuestCommand) dispatches the rank signal.
        [Fact]
        public void ReachingThePvpRankCompletesTheQuestQueuesItsPopupAndUnlocksItsAchievement()
        {
            // Every Unity log line is captured while the test runs, so the achievement unlock can
            // be checked by its message.
            var log = new List<string>();
            Application.LogCallback record = (text, trace, type) => log.Add(text);
            // The handler is removed in the finally block, so a failed assertion does not leave it
            // attached.
            Application.logMessageReceived += record;
            try
            {
                using (AppHost app = QuestApp.Start(QuestApp.TopHud))
                {
                    // The quest-to-achievement mapping is set before any progress is made, so the
                    // completion that follows has an achievement mapped to it.
                    var mapping = ScriptableObject.CreateInstance<QuestAchievementMappingList>();
                    mapping.Mappings = new List<QuestToAchievementMapping> { new QuestToAchievementMapping { Quest = new GameObject("Q_ReachRank1").AddComponent<QuestComponent>(), Achievement = Achievement.MeVsYou } };
                    app.Get<QuestAchievementMonitor>().SetQuestAchievementMapping(mapping);
                    Assert.Contains("Q_ReachRank1", app.Get<QuestProvider>().GetActiveQuests());

                    // Rank 0 leaves the quest in progress and rank 1 completes it, which matches
                    // the goal of 1 that the popup reports below.
                    app.Get<ProgressPvpRankQuestsSignal>().Dispatch(0);
                    Assert.Equal(ProgressionState.InProgress, app.Get<QuestProgressUtils>().GetUpdatedProgressionState("Q_ReachRank1"));
                    app.Get<ProgressPvpRankQuestsSignal>().Dispatch(1);

                    Assert.Equal(ProgressionState.Completed, app.Get<QuestProgressProvider>().GetPlayerQuestProgressionState("Q_ReachRank1"));
                    Assert.Single(log, line => line.Contains("Unlocked achievement MeVsYou"));
                    // QueueNonHeroQuests asks for popups of normal quests too. The queue is then
                    // drained, so the rank quest's popup can be picked out from any others.
                    app.Get<QueueQuestPopupsFromCondensedQuestRecordHistorySignal>().Dispatch(new QueuePopupsFromRecordHistoryParams { QueueNonHeroQuests = true });
                    var queue = app.Get<QuestPopupQueue>();
                    var popups = new List<QuestPopupConfig>();
                    while (!queue.IsEmpty())
                    {
                        popups.Add(queue.Pop());
                    }
                    QuestPopupConfig popup = popups.Single(p => p.QuestId == "Q_ReachRank1");
                    Assert.Equal(QuestPopupTypeViewArg.QuestPopupType.Completed, popup.QuestPopupType);
                    // Progress goes from 0, its value when the rank signal first left the quest in
                    // progress, to 1, which equals the goal of 1.
                    Assert.Equal(new[] { 0, 1, 1 }, new[] { popup.InitialProgress, popup.FinalProgress, popup.GoalProgress });
                    Assert.Equal(25, popup.Reward.gems);

                    // Draining the queue emptied it, so the popup is queued again before the show
                    // signal displays what is queued.
                    queue.QueuePopup(popup);
                    bool shownAll = false;
                    // The callback sets shownAll only after the queued popups have all been shown
                    // and dismissed.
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

        // The zombies' first campaign battle, which the AI playing the player's side nearly always wins against the map's
        // plants: the match moves the unlock quest by one and, won, the win quest by one, before the game over takes the
        // quests' state for its roll-up.
        [Fact]
        public void AMatchMovesTheUnlockQuestAndAWonMatchTheWinQuestByOne()
        {
            // Unlike the rank test, this host is started without QuestApp.TopHud.
            using (AppHost app = QuestApp.Start())
            {
                var quests = app.Get<QuestProvider>();
                // As the debug menu's quest entry assigns one.
                quests.DebugCheatAssignQuest("Q_WinGames");
                // Assignment finishes over later frames, so the test waits until the quest is
                // active.
                Assert.True(app.RunUntil(() => quests.IsActive("Q_WinGames")));
                var utils = app.Get<QuestProgressUtils>();
                // The unlock quest may already carry progress, so its total is taken as a baseline
                // and the match is expected to add exactly one.
                int unlock = utils.GetTotalQuestProgress("F_UnlockMulligan");

                var node = new ProgressionNode("Campaign_Zombie_001", 201, "Campaign_Zombie_001_1", 0, false);
                // The deck repeats each of the ten card ids four times, giving 40 cards: 30, 30,
                // 30, 30, 31, … 42.
                GameEngine engine = app.StartMatchAsAi("CptBrainz", node, new[] { 30, 31, 32, 33, 36, 37, 39, 40, 41, 42 }.SelectMany(card => Enumerable.Repeat(card, 4)));
                Assert.True(app.RunUntil(() => engine.IsGameOver, 20000));
                var summary = app.Get<GameOverQuestProgressModel>();
                // The test waits until the game-over model holds the win quest, so the totals read
                // below already include this match.
                Assert.True(app.RunUntil(() => summary.NewQuestProgress.Exists(quest => quest.QuestId == "Q_WinGames")));

                // A loss is allowed: wins is 1 only when the winner is the player's side
                // (GetPlayer(false)), and the expected win progress follows it.
                int wins = engine.WinnerId == engine.GetPlayer(false).Id ? 1 : 0;
                // Both totals are compared as one tuple. For example, a won match with an unlock
                // baseline of 2 expects (1, 3).
                Assert.Equal((wins, unlock + 1), (utils.GetTotalQuestProgress("Q_WinGames"), utils.GetTotalQuestProgress("F_UnlockMulligan")));
                Assert.Equal(wins, summary.NewQuestProgress.Find(quest => quest.QuestId == "Q_WinGames").Progress);
            }
        }

        [Fact]
        public void CheatCompletedQuestIsTurnedInAndItsRewardsReachTheInventory()
        {
            using (AppHost app = QuestApp.Start())
            {
                bool redeemed = false;
                // The listener is added before the dispatch, so the redemption cannot be missed.
                app.Get<QuestRedemptionCompletedSignal>().AddListener(() => redeemed = true);

                app.Get<CheatCompleteQuestSignal>().Dispatch("Q_ReachRank1");

                Assert.True(app.RunUntil(() => redeemed));
                Assert.DoesNotContain("Q_ReachRank1", app.Get<QuestProvider>().GetActiveQuests());
                // The server-side inventory already shows the 25 gems, and the completion tag
                // counts this single completion.
                Assert.Equal(25, (int)app.Server.Player.Inventory["gemsEarned"]);
                Assert.Equal(1, app.Get<UserService>().GetTagValue(BravoNor.Engine.Data.UserTag.TotalQuestCompletions));
                var inventory = app.Get<PlayerInventoryHolder>();
                // The local inventory catches up on a later frame, so it is polled rather than
                // read once.
                Assert.True(app.RunUntil(() => inventory.GetLocalPlayerInventory().GemsEarned == 25));
            }
        }
    }
}
