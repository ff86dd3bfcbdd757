/*
 * Checks quest sync at start. A quest-app player gets the server's quests, the active quest of
 * each owned hero chain, and the feature-unlock quest. A returning player who has not done
 * competitive onboarding syncs to no quests at all.
 */
using System.Linq;
using BravoNor.Identity;
using BravoNor.Quests;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Game.Tests.Quests
{
    [Collection("Engine")]
    public class QuestSyncTests
    {
        [Fact]
        public void StartLoadsTheServersQuestsTheOwnedHerosChainQuestAndTheAvailableFeatureUnlockQuest()
        {
            using (AppHost app = QuestApp.Start())
            {
                var active = app.Get<QuestProvider>().GetActiveQuests();
                Assert.Contains("F_UnlockMulligan", active);
                Assert.Single(app.Server.Player.Quests);
                // The expected ids are the server quest list's ids, followed by each hero chain's
                // Active quest id.
                var served = ((JArray)app.Server.Player.Quests).Select(q => (string)q["Id"]).Concat(app.Server.Player.Chains.Properties().Select(p => (string)p.Value["Active"]["Id"]));
                Assert.Equal(new[] { "Q_ReachRank1", "HQ_Penelopea_1" }, served);
                // Feature-unlock ids start with "F_" and are not in the served list. They are
                // filtered out before the remaining active ids are compared, in order, with the
                // served ids.
                Assert.Equal(served, active.Where(id => !id.StartsWith("F_")));
            }
        }

        [Fact]
        public void APlayerBeforeTheCompetitiveOnboardingGetsNoQuests()
        {
            using (AppHost app = AppHost.StartReturningPlayer())
            {
                // The sync is run explicitly and must succeed, so the empty lists that follow
                // reflect a finished sync.
                Assert.True(app.Sync<SyncQuestsSignal>());
                Assert.Empty(app.Get<QuestProvider>().GetActiveQuests());
                Assert.Empty(app.Server.Player.Quests);
            }
        }
    }
}
