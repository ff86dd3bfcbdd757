/*
 * Checks two services the app host starts. Push registration is disabled until the local data
 * marks the player age compliant. The Swrve campaign client's fetch fails until the Swrve
 * component is initialised. The second test seeds the shared SwrveSDK singleton before the host
 * starts and clears and shuts it down afterwards, so its campaigns do not reach other tests in the
 * Engine collection.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Identity;
using BravoNor.LocalDataStore;
using BravoNor.PushNotifications;
using BravoNor.Swrve;
using SwrveUnity;
using Xunit;

namespace Game.Tests.Social
{
    [Collection("Engine")]
    public class PushAndSwrveJobTests
    {
        [Fact]
        public void TheStartRegistersThePlayerForPushDisabledUntilAgeCompliant()
        {
            using (var app = new AppHost())
            {
                // The push component is read through its static accessor rather than the host, so
                // its alias and disabled reason can be checked once start-up has registered the
                // player.
                var push = NimbleBridge_PushTNG.GetComponent();
                Assert.True(app.RunUntil(() => app.Get<ScreenLoader>().GetTopScreen() != null));
                Assert.Equal(app.Get<IdentityProvider>().GetIdentity(), push.UserAlias);
                Assert.Equal(NimbleBridge_PushTNG.DisabledReason.USER_SELECTION, push.Disabled);

                // After the flag changes, the service is started again, and the assert below
                // expects the disabled reason to be gone.
                app.Get<LocalDataProvider>().GetLocalData().IsAgeCompliant = true;
                app.Get<PushNotificationService>().StartService();
                Assert.Null(push.Disabled);
            }
        }

        [Fact]
        public void AbValuesAreThoseTheFetchedCampaignsAssignAndNoneBeforeSwrveStarts()
        {
            SwrveSDK.Instance.UserResourcesDiff["campaign_7"] = new Dictionary<string, string> { { "ab_test_id", "B" } };
            SwrveSDK.Instance.UserResourcesDiff["campaign_3"] = new Dictionary<string, string> { { "ab_test_id", "A" }, { "color", "red" } };
            SwrveSDK.Instance.UserResourcesDiff["campaign_9"] = new Dictionary<string, string> { { "color", "blue" } };
            try
            {
                using (var app = new AppHost())
                {
                    Assert.True(app.RunUntil(() => app.Get<ScreenLoader>().GetTopScreen() != null));
                    var client = app.Get<IHeroesSwrveClient>();
                    var update = app.Get<UpdateSwrveCampaignsSignal>();
                    bool? fetched = null;

                    update.Dispatch(ok => fetched = ok);
                    // Before Init, the fetch reports false and no campaign value is assigned.
                    Assert.False(fetched);
                    Assert.Equal(string.Empty, client.GetAssignedValueForAllCampaignResources("ab_test_id"));

                    app.Get<IHeroesSwrveComponent>().Init(app.Get<IdentityProvider>().GetIdentity(), 1, "key");
                    update.Dispatch(ok => fetched = ok);
                    Assert.True(fetched);
                    // Only campaign_3 and campaign_7 carry ab_test_id. Their values come back as
                    // A,B even though campaign_7 was inserted first. campaign_9 adds no value but
                    // still counts as an active campaign.
                    Assert.Equal("A,B", client.GetAssignedValueForAllCampaignResources("ab_test_id"));
                    Assert.Equal(new[] { "campaign_3", "campaign_7", "campaign_9" }, new SortedSet<string>(client.GetActiveCampaignIDs()));
                }
            }
            finally
            {
                // Runs even when an assert fails, so the seeded resources and the started SDK do
                // not carry over into later tests.
                SwrveSDK.Instance.UserResourcesDiff.Clear();
                SwrveSDK.Instance.Shutdown();
            }
        }
    }
}
