/*
 * Checks user syncing against the app host's server. A periodic sync merges local tag and date
 * changes into the server user, and the server user, including its own changes, then becomes the
 * local one. A failed purchase sync shows the online-required message, only once however often
 * syncing fails, until the server answers again.
 */
using System;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using UnityEngine;
using Xunit;

namespace Game.Tests.Social
{
    [Collection("Engine")]
    public class UserSyncJobTests
    {
        [Fact]
        public void ChangesMadeBeforeAndDuringAPeriodicSyncReachTheServerAndItsUserBecomesTheLocalOne()
        {
            using (var app = new AppHost())
            {
                var user = app.Get<UserService>();
                var inFlight = app.Get<UserSyncPersister>();
                // Waits until start-up has finished and no sync is persisted as in flight, so the
                // changes below belong to a fresh sync.
                Assert.True(app.RunUntil(() => app.Get<ScreenLoader>().GetTopScreen() != null && !inFlight.FileExists()));
                // A counter changed only on the server, which must show up locally once a sync has
                // finished.
                app.Server.Player.User["TagCounters"]["PlantSessions"] = 4;

                user.Tag(UserTag.TotalPvpGames, 3);
                user.SetDate(NamedDates.DateOfLastPvP, new DateTime(2020, 5, 1, 0, 0, 0, DateTimeKind.Utc));
                // The sync is in flight once the persister file exists. The 2 added now miss that
                // sync, yet the server's total ends as 3 + 2 = 5 and the local value matches it.
                Assert.True(app.RunUntil(inFlight.FileExists, 2500));
                user.Tag(UserTag.TotalPvpGames, 2);
                Assert.True(app.RunUntil(() => user.GetTagValue(UserTag.PlantSessions) == 4));

                Assert.Equal(5, (int)app.Server.Player.User["TagCounters"]["TotalPvpGames"]);
                // The date set above is stored on the server as whole seconds since the Unix
                // epoch.
                Assert.Equal(1588291200L, (long)app.Server.Player.User["NamedDates"]["NamedDates"]["DateOfLastPvP"]);
                Assert.Equal(5, user.GetTagValue(UserTag.TotalPvpGames));
                // Nothing is left persisted as in flight once the syncs are done.
                Assert.False(inFlight.FileExists());
            }
        }

        // A purchase's required inventory sync fails while the server is down: the player is told to go online,
        // once however often the background syncer fails, and the message goes when a sync succeeds again.
        [Fact]
        public void AFailedPurchaseSyncShowsTheOnlineRequiredMessageUntilASyncSucceeds()
        {
            using (var app = AppHost.StartReturningPlayer())
            {
                // With the server stopped, the purchase sync and later background syncs fail.
                app.Server.Stop();
                int failures = 0;
                app.Get<OnlineRequiredForServerSyncSignal>().AddListener(() => failures++);

                app.Get<BravoNor.Purchasing.SyncAfterPurchaseSignal>().Dispatch();

                GameObject message = null;
                Assert.True(app.RunUntil(() => (message = GameObject.Find("OnlineRequiredForServerSync(Clone)")) != null));
                Assert.True(app.RunUntil(() => message.GetComponent<TMPro.TextMeshProUGUI>().text == "Connect to the internet to save your progress."));
                // After the error box is dismissed, later failures raise the signal at least three
                // times, yet only one message object exists.
                Assert.True(app.Give("ErrorOkButton"));
                Assert.True(app.RunUntil(() => failures >= 3, 1200));
                Assert.Single(UnityEngine.Object.FindObjectsOfType<TMPro.TextMeshProUGUI>(), text => text.name == "OnlineRequiredForServerSync(Clone)");

                app.Server.Start();
                // Starting the server again lets a sync succeed, which destroys the message. The
                // exception list stays empty throughout.
                Assert.True(app.RunUntil(() => message == null, 600));
                Assert.Null(GameObject.Find("OnlineRequiredForServerSync(Clone)"));
                Assert.Empty(app.Exceptions);
            }
        }
    }
}
