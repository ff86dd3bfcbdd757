using System.Linq;
using BravoNor.Quests;
using strange.extensions.signal.impl;
using Xunit;

namespace Game.Tests.Quests
{
    [Collection("Engine")]
    public class QuestRollupJobTests
    {
        private class MatchStartedSignal : Signal { }

        private class MatchEndedSignal : Signal { }

        [Fact]
        public void RollupScreenGetsEachQuestsProgressFromBeforeToAfterTheMatch()
        {
            using (var context = QuestJobContext.Create())
            {
                context.commandBinder.Bind<MatchStartedSignal>().To<SnapshotInitialQuestProgressCommand>();
                context.commandBinder.Bind<MatchEndedSignal>().To<SnapshotFinalQuestProgressCommand>();
                Assert.True(context.SyncQuests());
                context.Get<MatchStartedSignal>().Dispatch();
                context.Get<ProgressPvpRankQuestsSignal>().Dispatch(3);
                context.Get<MatchEndedSignal>().Dispatch();

                context.Get<DoGameOverQuestRollupFlowSignal>().Dispatch();

                var presentations = context.Get<QuestRollupScreenContext>().Presentations;
                QuestRollupQuestPresentation rank = presentations.Single(p => p.QuestId == "Q_ReachRank1");
                Assert.Equal(QuestRollupQuestPresentationType.Completed, rank.Type);
                Assert.Equal(new[] { 0, 1, 1 }, new[] { rank.InitialProgress, rank.FinalProgress, rank.PanelData.Goal });
                Assert.Equal("Ranked Up", rank.PanelData.Title);
                Assert.Equal(QuestRollupQuestPresentationType.Progressed, presentations.Single(p => p.QuestId == "F_UnlockMulligan").Type);
            }
        }
    }
}
