/*
 * Opens the quest screen through its show signal in a started app and checks what it shows. The
 * first test covers the panel titles, a one-time refresh of a refreshable quest that swaps in a
 * new quest, and the hero quest tab with its chain progress. The second shows that the coming-soon
 * screen replaces the quest screen while quests are disabled.
 */
using System.Linq;
using BravoNor.Common;
using BravoNor.Quests;
using BravoNor.Quests.HeroQuest;
using UnityEngine;
using Xunit;

namespace Game.Tests.Quests
{
    [Collection("Engine")]
    public class QuestScreenJobTests
    {
        // The HUD's quest button (not on the stand-in's landing screen) dispatches the show signal.
        [Fact]
        public void QuestScreenOpensOverTheLandingScreenAndARandomQuestCanBeRefreshedOnce()
        {
            using (AppHost app = QuestApp.Start())
            {
                bool visible = false;
                // The listener is attached before the show signal, so the visibility event cannot
                // be missed.
                app.Get<QuestScreenIsVisibleSignal>().AddListener(() => visible = true);

                app.Get<ShowQuestScreenSignal>().Dispatch();

                Assert.True(app.RunUntil(() => visible));
                Assert.Equal("QuestScreen", app.Get<ScreenLoader>().GetTopScreen().Name);
                var quests = app.Get<QuestProvider>();
                var titles = Object.FindObjectOfType<QuestScreenView>().ActivePanels.Select(panel => panel.TitleText.text).ToList();
                // Only the first two panels are checked, and in order; any further panels are
                // ignored.
                Assert.Equal(new[] { "Second Chances", "Ranked Up" }, titles.Take(2));
                // The condition never holds, so this runs a fixed wait of 5 before checking that
                // no pending work has thrown.
                app.RunUntil(() => false, 5);
                Assert.Empty(app.Exceptions);
                // The rank quest cannot be refreshed, while the quest assigned through the debug
                // path can.
                Assert.False(quests.CanRefresh("Q_ReachRank1"));
                quests.DebugCheatAssignQuest("R_CraftCards");
                Assert.True(app.RunUntil(() => quests.IsActive("R_CraftCards")));
                Assert.True(quests.CanRefresh("R_CraftCards"));

                QuestScreenView screen = Object.FindObjectOfType<QuestScreenView>();
                Assert.True(app.RunUntil(() => screen.ActivePanels.Any(panel => panel.TitleText.text == "Card Crafter")));

                // As the panel's refresh button's art does.
                screen.ActivePanels.Single(panel => panel.TitleText.text == "Card Crafter").OnRefreshButtonPressed();

                // Refreshing swaps the crafting quest for Q_WinGames, and the replacement cannot
                // itself be refreshed, so a quest is refreshed only once.
                Assert.True(app.RunUntil(() => quests.IsActive("Q_WinGames")));
                Assert.False(quests.IsActive("R_CraftCards"));
                Assert.False(quests.CanRefresh("Q_WinGames"));
                // The swipe's animation event fills the panel with the new quest while the screen stays open.
                Assert.True(app.RunUntil(() => screen.ActivePanels.Any(panel => panel.TitleText.text == "Winning Streak")));

                // As the Heroes button's art does.
                screen.HeroQuestButton.Tap();
                // The hero panel must be visible in the hierarchy and the quest panel switched
                // off.
                Assert.True(app.RunUntil(() => screen.HeroQuestPanel.activeInHierarchy && !screen.QuestPanel.activeSelf));
                var chains = screen.HeroQuestPanel.GetComponentsInChildren<HeroQuestPanelProgressView>();
                // A single chain is expected, read as hero name, step number, step title and
                // progress label.
                Assert.Equal(new[] { ("Penelopea", "1", "Blooming Start", "0 / 3") }, chains.Select(chain => (chain.HeroNameText.text,
                    chain.StepInfoView.StepNumberLabel.text, chain.StepInfoView.TitleLabel.text, chain.StepInfoView.HeroesProgressBar.ProgressLabel.text)));
                Assert.Empty(app.Exceptions);
            }
        }

        [Fact]
        public void QuestScreenIsComingSoonWhileQuestsAreDisabled()
        {
            using (AppHost app = QuestApp.Start())
            {
                var settings = app.Get<HeroesQuestSettings>();
                // Quests are disabled for this test and turned back on in the finally block, even
                // when an assertion fails.
                settings.SetQuestsEnabled(false);
                try
                {
                    app.Get<ShowQuestScreenSignal>().Dispatch();

                    Assert.True(app.RunUntil(() => app.Get<ScreenLoader>().GetTopScreen().Name == "ComingSoon"));
                    Assert.Null(Object.FindObjectOfType<QuestScreenView>());
                }
                finally
                {
                    settings.SetQuestsEnabled(true);
                }
            }
        }
    }
}
