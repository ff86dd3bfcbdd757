using System;
using System.Collections.Generic;
using System.IO;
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
        public void PushRegistersThePlayerDisabledUntilAgeCompliant()
        {
            string data = Path.Combine(Path.GetTempPath(), "push-" + Guid.NewGuid().ToString("N"));
            var context = SocialJobContext.Create(data);
            var push = NimbleBridge_PushTNG.GetComponent();

            context.Run<StartPushNoteServiceCommand>();
            Assert.Equal(context.Get<IdentityProvider>().GetIdentity(), push.UserAlias);
            Assert.Equal(NimbleBridge_PushTNG.DisabledReason.USER_SELECTION, push.Disabled);

            context.Get<LocalDataProvider>().GetLocalData().IsAgeCompliant = true;
            context.Run<StartPushNoteServiceCommand>();
            Assert.Null(push.Disabled);
            Directory.Delete(data, true);
        }

        [Fact]
        public void AbValuesAreThoseTheFetchedCampaignsAssignAndNoneBeforeSwrveStarts()
        {
            string data = Path.Combine(Path.GetTempPath(), "swrve-" + Guid.NewGuid().ToString("N"));
            var context = SocialJobContext.Create(data);
            var client = context.Get<IHeroesSwrveClient>();
            var update = context.Get<UpdateSwrveCampaignsSignal>();
            bool? fetched = null;
            SwrveSDK.Instance.UserResourcesDiff["campaign_7"] = new Dictionary<string, string> { { "ab_test_id", "B" } };
            SwrveSDK.Instance.UserResourcesDiff["campaign_3"] = new Dictionary<string, string> { { "ab_test_id", "A" }, { "color", "red" } };
            SwrveSDK.Instance.UserResourcesDiff["campaign_9"] = new Dictionary<string, string> { { "color", "blue" } };
            try
            {
                update.Dispatch(ok => fetched = ok);
                Assert.False(fetched);
                Assert.Equal(string.Empty, client.GetAssignedValueForAllCampaignResources("ab_test_id"));

                context.Get<IHeroesSwrveComponent>().Init(context.Get<IdentityProvider>().GetIdentity(), 1, "key");
                update.Dispatch(ok => fetched = ok);
                Assert.True(fetched);
                Assert.Equal("A,B", client.GetAssignedValueForAllCampaignResources("ab_test_id"));
                Assert.Equal(new[] { "campaign_3", "campaign_7", "campaign_9" }, new SortedSet<string>(client.GetActiveCampaignIDs()));
            }
            finally
            {
                SwrveSDK.Instance.UserResourcesDiff.Clear();
                SwrveSDK.Instance.Shutdown();
                Directory.Delete(data, true);
            }
        }
    }
}
