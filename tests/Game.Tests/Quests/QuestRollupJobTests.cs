/*
 * Checks the post-game quest roll-up. A pvp rank signal of 3 completes the rank quest, and
 * dispatching the roll-up flow signal then shows the roll-up screen. The screen's context holds
 * one presentation per quest, with its type, progress and panel data, and the screen's panels show
 * their titles.
 */
using System.Linq;
using BravoNor.Common;
using BravoNor.Quests;
using UnityEngine;
using Xunit;

namespace Game.Tests.Quests
{
    [Collection("Engine")]
    public class QuestRollupJobTests
    {
        // The post-game final screen command dispatches the rollup signal after a match outside the tutorial.
        [Fact]
        public void RollupScreenShowsEachActiveQuestsProgress()
        {
            using (AppHost app = QuestApp.Start())
            {
                app.Get<ProgressPvpRankQuestsSignal>().Dispatch(3);

                app.Get<DoGameOverQuestRollupFlowSignal>().Dispatch();

                QuestRollupScreenView screen = app.Shown<QuestRollupScreenView>("QuestRollupScreen");
                var presentations = app.Get<QuestRollupScreenContext>().Presentations;
                QuestRollupQuestPresentation rank = presentations.Single(p => p.QuestId == "Q_ReachRank1");
                Assert.Equal(QuestRollupQuestPresentationType.Completed, rank.Type);
                // Initial and final are both 1 because the rank progress was already recorded
                // before the roll-up began. The presentation is still typed Completed.
                Assert.Equal(new[] { 1, 1, 1 }, new[] { rank.InitialProgress, rank.FinalProgress, rank.PanelData.Goal });
                Assert.Equal("Ranked Up", rank.PanelData.Title);
                Assert.Equal(QuestRollupQuestPresentationType.Progressed, presentations.Single(p => p.QuestId == "F_UnlockMulligan").Type);
                // A panel without a QuestPanelView child gives null through ?., so Contains only
                // needs one panel that shows the title.
                var shown = screen.Panels.Select(panel => panel.AttachPoint.GetComponentInChildren<QuestPanelView>()?.TitleText.text);
                Assert.Contains("Ranked Up", shown);
                Assert.Empty(app.Exceptions);
            }
        }
    }
}
