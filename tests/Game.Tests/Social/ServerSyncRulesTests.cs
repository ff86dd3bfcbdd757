/*
 * Checks two sets of sync rules. The first is how the server sync coordinator queues, retries and
 * reports a sync of one data type. The second is how the user service merges a user sent by the
 * server with local changes not yet sent. The first test wires the coordinator by hand in a bare
 * injection binder, so each deck sync request lands in a list and the test completes it by calling
 * its OnCompletion. The second runs the full app host.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Engine;
using BravoNor.Common;
using BravoNor.Identity;
using BravoNor.NetworkRequest;
using strange.extensions.injector.impl;
using Xunit;

namespace Game.Tests.Social
{
    [Collection("Engine")]
    public class ServerSyncRulesTests
    {
        [Fact]
        public void ARequiredSyncThatFailedIsRetriedNextTimeAndASyncAskedForMeanwhileRunsBeforeTheCompletion()
        {
            var binder = new InjectionBinder();
            binder.Bind<ChannelLogger>().To<ChannelLoggerServer>().ToSingleton();
            // The signals are bound as singletons, so the instances the test listens on below are
            // the same ones the coordinator dispatches.
            foreach (var signal in new[] { typeof(SyncUserSignal), typeof(SyncPlayerInventorySignal), typeof(SyncPvPSignal), typeof(SyncPurchaseHistorySignal),
                typeof(SyncQuestsSignal), typeof(SyncDecksSignal), typeof(SyncDataCompleteSignal), typeof(OnlineRequiredForServerSyncSignal), typeof(ShowOnlineRequiredForServerSyncMessageSignal), typeof(HideOnlineRequiredForServerSyncMessageSignal),
                typeof(ShowScreenBlockingNetworkRequestSpinnerSignal), typeof(HideScreenBlockingNetworkRequestSpinnerSignal) })
            {
                binder.Bind(signal).ToSingleton();
            }
            binder.Bind<ServerSyncSet>().ToSingleton();
            binder.Bind<ISyncCoordinator>().To<ServerSyncCoordinator>().ToSingleton();
            var coordinator = binder.GetInstance<ISyncCoordinator>();
            var results = new List<ServerSyncResults>();
            int onlineRequired = 0;
            binder.GetInstance<SyncDataCompleteSignal>().AddListener(results.Add);
            binder.GetInstance<OnlineRequiredForServerSyncSignal>().AddListener(() => onlineRequired++);
            var decks = new List<SyncRequest>();
            binder.GetInstance<SyncDecksSignal>().AddListener(decks.Add);

            // Decks is asked for at Always and then IfNecessary before the first SyncData, and at
            // Force while that sync is still pending. The first request sent carries Always, so
            // the weaker IfNecessary did not replace it.
            coordinator.RequestSyncLevel(SyncDataType.Decks, SyncLevelRequired.Always);
            coordinator.RequestSyncLevel(SyncDataType.Decks, SyncLevelRequired.IfNecessary);
            coordinator.SyncData();
            coordinator.RequestSyncLevel(SyncDataType.Decks, SyncLevelRequired.Force);
            coordinator.SyncData();
            Assert.Equal(SyncLevelRequired.Always, decks[0].LevelRequired);
            // Failing the required sync does not finish the round. No result is published, the
            // online-required signal fires once, and the Force level asked for meanwhile goes out
            // as a second deck request.
            decks[0].OnCompletion(false);

            Assert.Empty(results);
            Assert.Equal(1, onlineRequired);
            Assert.Equal(2, decks.Count);
            decks[1].OnCompletion(true);
            // Succeeding the second request publishes the single completion result, with Decks
            // marked Succeeded.
            Assert.Equal(SyncStatus.Succeeded, Assert.Single(results).SyncResults[SyncDataType.Decks]);

            // An IfNecessary sync that fails is reported as Failed in a new result. It does not
            // raise the online-required signal again, which stays at 1.
            coordinator.RequestSyncLevel(SyncDataType.Decks, SyncLevelRequired.IfNecessary);
            coordinator.SyncData();
            decks[2].OnCompletion(false);
            Assert.Equal(SyncStatus.Failed, results[1].SyncResults[SyncDataType.Decks]);
            Assert.Equal(1, onlineRequired);
        }

        [Fact]
        public void UserCountersAddUpDatesKeepTheirSecondAndTheServerUserKeepsChangesNotYetSent()
        {
            using (var app = new AppHost())
            {
                Assert.True(app.RunUntil(() => app.Get<ScreenLoader>().GetTopScreen() != null));
                var user = app.Get<UserService>();
                var date = new DateTime(2021, 3, 4, 5, 6, 7, DateTimeKind.Utc);

                // Local changes before the merge: DailyDefeats is tagged 2 and then -1, a net 1,
                // and the session date carries an extra 600 milliseconds.
                user.Tag(UserTag.DailyDefeats, 2);
                user.Tag(UserTag.DailyDefeats, -1);
                user.Tag(DynamicTagType.QuestProgress, "q1", 4);
                user.SetDate(NamedDates.DateOfLastSession, date.AddMilliseconds(600));
                user.SetPromoExpiration("spring", date);
                var fromServer = new User();
                fromServer.Tag(UserTag.DailyDefeats, 10);
                // The server's user carries DailyDefeats 10. After the merge the local value reads
                // 10 + 1 = 11, so unsent counter changes are added on top of the server value
                // rather than lost.
                user.AcceptUserFromServer(fromServer);

                Assert.Equal(11, user.GetTagValue(UserTag.DailyDefeats));
                Assert.Equal(4, user.GetTagValue(DynamicTagType.QuestProgress, "q1"));
                Assert.Equal(0, user.GetTagValue(DynamicTagType.QuestCompleted, "q1"));
                // The 600 milliseconds are dropped, so stored dates keep whole seconds. The promo
                // expiration, set without a fraction, comes back unchanged.
                Assert.Equal(date, user.GetDate(NamedDates.DateOfLastSession));
                Assert.Equal(date, user.GetPromoExpiration("spring"));
                // A date and a tag never set read as null and undefined after the merge.
                Assert.Null(user.GetDate(NamedDates.DateOfLastPvP));
                Assert.False(user.TagDefined(UserTag.HasSeenStore));
            }
        }
    }
}
