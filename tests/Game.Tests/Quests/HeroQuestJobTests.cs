/*
 * Exercises a hero's quest chain from start to finish. Penelopea's first step is active at start,
 * and a campaign match played by the AI moves it on. Turning the step in advances the chain to its
 * second step and credits gems on the test server. Debug signals grant a step, reset quest
 * progress and reset the chains. Both tests play on the same node with the same forty-card deck,
 * held in static fields and passed to StartMatchAsAi.
 */
using System.Linq;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Records;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Progression;
using BravoNor.Quests;
using Xunit;

namespace Game.Tests.Quests
{
    [Collection("Engine")]
    public class HeroQuestJobTests
    {
        private static readonly ProgressionNode PlantBattle = new ProgressionNode("Campaign_Plant_001", 2, "Campaign_Plant_001_1", 0, false);
        /// <summary>
        /// Twenty copies of card 13 followed by twenty of card 10, forty in all, which
        /// StartMatchAsAi puts in the QuestDeck's main deck.
        /// </summary>
        private static readonly int[] PlantCards = Enumerable.Repeat(13, 20).Concat(Enumerable.Repeat(10, 20)).ToArray();

        // The owned hero's chain starts with the server's first quest; the match is a campaign match with that hero,
        // played by the AI.
        [Fact]
        public void ChainQuestProgressesInMatchAndTurningItInMovesTheChainOn()
        {
            using (AppHost app = QuestApp.Start())
            {
                var holder = app.Get<ClientQuestHolder>();
                var chains = app.Get<IHeroQuestProgressService>();
                Assert.Equal("HQ_Penelopea_1", holder.GetActiveHeroQuest("Penelopea"));
                Assert.DoesNotContain("HQ_Penelopea_1", holder.GetActiveNonHeroQuests());
                HeroQuestChainProgress progress = chains.GetProgressForHero("Penelopea");
                Assert.Equal(QuestChainStatus.InProgress, progress.ChainProgressStatus);
                Assert.Equal(new[] { 0, 2 }, new[] { progress.CurrentQuestIndex, progress.TotalQuestsInChain });
                Assert.Equal("HQ_PENELOPEA_OVERVIEW", progress.OverviewLocKey);
                // No quest is complete before any match is played, so turning in pending quests
                // answers false.
                Assert.False(app.Get<QuestProvider>().TurnInPendingQuests());

                app.StartMatchAsAi("Penelopea", PlantBattle, PlantCards);
                var utils = app.Get<QuestProgressUtils>();
                // An AI-played match can run for many frames, hence the 20000 cap; the wait ends
                // once the step's progress reaches 3, whether or not the match is over.
                Assert.True(app.RunUntil(() => utils.GetTotalQuestProgress("HQ_Penelopea_1") >= 3, 20000));

                bool redeemed = false;
                app.Get<QuestRedemptionCompletedSignal>().AddListener(() => redeemed = true);
                app.Get<TurnInPendingQuestsSignal>().Dispatch();
                Assert.True(app.RunUntil(() => redeemed));
                // Redemption finishes first, and then an explicit quest sync reloads the quests so
                // the holder and the chain service read the second step.
                Assert.True(app.Sync<SyncQuestsSignal>());
                Assert.Equal("HQ_Penelopea_2", holder.GetActiveHeroQuest("Penelopea"));
                Assert.Equal(1, chains.GetProgressForHero("Penelopea").CurrentQuestIndex);
                Assert.Equal(20, (int)app.Server.Player.Inventory["gemsEarned"]);
            }
        }

        // The debug menu dispatches the grant and the resets. The chain's second step counts only the damage the
        // player's plants deal in a match; the quest reset then leaves every quest at 0.
        [Fact]
        public void DebugCheatsGrantAChainStepThatCountsPlantDamageAndResetTheQuestsAndChains()
        {
            using (AppHost app = QuestApp.Start())
            {
                var holder = app.Get<ClientQuestHolder>();
                app.Get<DebugGrantHeroQuestSignal>().Dispatch(new HeroQuestInfo { HeroId = "Penelopea", QuestId = "HQ_Penelopea_2" });

                Assert.True(app.RunUntil(() => holder.GetActiveHeroQuest("Penelopea") == "HQ_Penelopea_2"));
                Assert.Equal(1, app.Get<IHeroQuestProgressService>().GetProgressForHero("Penelopea").CurrentQuestIndex);
                GameEngine engine = app.StartMatchAsAi("Penelopea", PlantBattle, PlantCards);
                Assert.True(app.RunUntil(() => engine.IsGameOver, 20000));
                var utils = app.Get<QuestProgressUtils>();
                // Groups every damage amount by whether the causing entity has the Plants
                // component; a lookup answers an empty sequence for a key it lacks, so a side that
                // dealt no damage sums to 0.
                var damage = engine.History.GetRecords().OfType<DataBagRecord>().Where(record => record.RecordType == RecordType.Damage)
                    .ToLookup(record => engine.Entities.GetEntityById(record.GetEntityId(RecordKey.CauserID)).HasComponent<Plants>(), record => record.GetInt(RecordKey.DamageAmount));
                // The opponent must also have dealt damage, so the equality that follows shows
                // that the quest counts only plant damage.
                Assert.True(damage[false].Sum() > 0);
                Assert.Equal(damage[true].Sum(), utils.GetTotalQuestProgress("HQ_Penelopea_2"));

                app.Get<DebugResetQuestsSignal>().Dispatch();
                Assert.True(app.Sync<SyncQuestsSignal>());
                Assert.All(app.Get<QuestProvider>().GetActiveQuests(), quest => Assert.Equal(0, utils.GetTotalQuestProgress(quest)));
                // The resync is not chained to the reset, so the chain is either gone or started again.
                app.Get<DebugResetHeroQuestsSignal>().Dispatch();
                // The null-conditional reads let the check pass both when the chain or its active
                // entry is gone and when another quest is active.
                Assert.True(app.RunUntil(() => (string)app.Server.Player.Chains["Penelopea"]?["Active"]?["Id"] != "HQ_Penelopea_2"));
            }
        }
    }
}
