using BravoNor.Quests;
using Xunit;

namespace Game.Tests.Quests
{
    [Collection("Engine")]
    public class HeroQuestJobTests
    {
        [Fact]
        public void GrantedChainQuestProgressesInMatchAndTurningItInMovesTheChainOn()
        {
            using (var context = QuestJobContext.Create())
            {
                var holder = context.Get<ClientQuestHolder>();
                var chains = context.Get<IHeroQuestProgressService>();
                context.Get<DebugGrantHeroQuestSignal>().Dispatch(new HeroQuestInfo { HeroId = "Penelopea", QuestId = "HQ_Penelopea_1" });
                Assert.True(context.RunUntil(() => holder.GetActiveHeroQuest("Penelopea") == "HQ_Penelopea_1"));
                Assert.DoesNotContain("HQ_Penelopea_1", holder.GetActiveNonHeroQuests());
                HeroQuestChainProgress progress = chains.GetProgressForHero("Penelopea");
                Assert.Equal(QuestChainStatus.InProgress, progress.ChainProgressStatus);
                Assert.Equal(new[] { 0, 2 }, new[] { progress.CurrentQuestIndex, progress.TotalQuestsInChain });
                Assert.Equal("HQ_PENELOPEA_OVERVIEW", progress.OverviewLocKey);

                chains.RecordProgress("HQ_Penelopea_1", 2);
                Assert.False(context.Get<QuestProvider>().TurnInPendingQuests());
                chains.RecordProgress("HQ_Penelopea_1", 1);
                bool redeemed = false;
                context.Get<QuestRedemptionCompletedSignal>().AddListener(() => redeemed = true);
                context.Get<TurnInPendingQuestsSignal>().Dispatch();
                Assert.True(context.RunUntil(() => redeemed));
                Assert.True(context.SyncQuests());

                Assert.Equal("HQ_Penelopea_2", holder.GetActiveHeroQuest("Penelopea"));
                Assert.Equal(1, chains.GetProgressForHero("Penelopea").CurrentQuestIndex);
                Assert.Equal(20, (int)context.Server.Player.Inventory["gemsEarned"]);
            }
        }
    }
}
