using System.Linq;
using BravoNor.Engine;
using BravoNor.GameOver;
using BravoNor.LocalDataStore;
using BravoNor.PVP;
using BravoNor.Utilities;
using UnityEngine;
using Xunit;

namespace Game.Tests.Progression
{
    [Collection("Engine")]
    public class PvpDebugMenuTests
    {
        // The debug menu's PvP entries, built on the app's bindings as PvpDebugScopeCommand builds them in a cheats build (this
        // build binds no cheats): the rank and stars set the standing, Reset Selections forgets the faction, and the star
        // reward screen opens.
        [Fact]
        public void PvpEntriesChangeTheStandingAndSelections()
        {
            using (var app = AppHost.StartReturningPlayer())
            {
                app.Context.injectionBinder.Bind<PvpDebugEntrySetBuilder>().ToSingleton();
                app.Context.injectionBinder.Bind<BravoNor.Social.ShowManualChallengeScreenSignal>().ToSingleton();
                PvpDebugEntrySetBuilder builder = app.Get<PvpDebugEntrySetBuilder>();
                builder.InjectionBinder = app.Context.injectionBinder;
                var entries = new DebugMenuEntrySet();
                builder.AddEntries(entries);
                DebugEntryNode Entry(string path) => entries.Entries.Single(entry => entry.Key == path).Value;

                ((IntDataDebugEntryNode)Entry("PVP/Rank")).Increment(3);
                ((IntDataDebugEntryNode)Entry("PVP/Stars")).Increment(2);
                Assert.Equal(3, app.Get<PvpDataService>().GetPvpData().Rank);
                Assert.Equal(2, app.Get<PvpDataService>().GetPvpData().Stars);

                app.Get<PvpSelectionPersister>().PersistFaction("Zombies");
                ((NotifierDebugEntryNode)Entry("PVP/Reset Selections")).HandleClicked();
                Assert.Equal(FactionType.Plants, app.Get<LocalDataProvider>().GetLocalData().PvpFaction);

                ((NotifierDebugEntryNode)Entry("PVP/Show Star Reward Screen")).HandleClicked();
                Assert.True(app.RunUntil(() => Object.FindObjectOfType<StarRewardsScreenView>() != null));
            }
        }
    }
}
