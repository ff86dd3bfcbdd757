using System.Collections.Generic;
using System.Linq;
using AntFarm;
using BravoNor.GameCenter;
using BravoNor.LocalDataStore;
using BravoNor.Social;
using UnityEngine;
using Xunit;

namespace Game.Tests.Social
{
    [Collection("Engine")]
    public class SocialJobTests
    {
        private static AntFarmInterface FindSocialModule()
        {
            GameObject root = GameObject.Find("ApplicationRoot");
            return root == null ? null : root.GetComponentInChildren<AntFarmInterface>();
        }

        // The app as the host starts it, once its start-up has started the social module.
        private static AppHost StartWithSocialModule()
        {
            var app = new AppHost();
            Assert.True(app.RunUntil(() => FindSocialModule() != null && FindSocialModule().IsNimbleInitializeInvoked()));
            return app;
        }

        private static T OpenScreen<T>(AntFarmInterface module) where T : Component
        {
            return module.GetInstance<IScreenLoader>().GetScreenGameObjects().Select(screen => screen.GetComponentInChildren<T>()).LastOrDefault(view => view != null);
        }

        [Fact]
        public void TheStartedModuleListsTheFriendsAddedAndNotThoseRemovedOnceThePlayerHasAName()
        {
            using (var app = StartWithSocialModule())
            {
                var module = FindSocialModule();
                var social = app.Get<SocialService>();
                bool named = false;

                social.ShowPersonaNameSelector(() => named = true);
                var nameEntry = OpenScreen<NameEntryView>(module);
                Assert.Equal(NameEntryResult.Invalid, nameEntry.SubmitName("R!"));
                Assert.Equal(NameEntryResult.Accepted, nameEntry.SubmitName("Rosa_7"));
                Assert.True(named && social.HasPersonaNameBeenSetByUser());

                social.ShowFriendsList();
                var friends = OpenScreen<FriendsMenuView>(module);
                Assert.Null(friends.OpenAddFriend().AddFriend("Rosa_7"));
                Assert.NotNull(OpenScreen<AddFriendView>(module).AddFriend("Basil"));
                Assert.Equal(new[] { "Basil" }, friends.GetEntries().Select(entry => entry.Friend.DisplayName));
                Assert.Single(social.GetFriendsPersionaIds());

                var remove = friends.GetEntries()[0].OpenRemoveFriend();
                Assert.Equal("Basil", remove.GetComponentInParent<HeroesRemoveFriendView>().FriendName.text);
                remove.ConfirmRemove();
                Assert.Empty(friends.GetEntries());
                Assert.Empty(social.GetFriendsPersionaIds());
            }
        }
        [Fact]
        public void PvpAsksAPlayerWithNoPersonaNameForOneThenShowsTheModeSelect()
        {
            using (var app = AppHost.StartReturningPlayer())
            {
                Assert.True(app.RunUntil(() => FindSocialModule().IsNimbleInitializeInvoked()));
                app.Get<SocialService>().CheatResetPersonaName();
                app.Get<BravoNor.PVP.ShowPVPSignal>().Dispatch();
                var nameEntry = OpenScreen<NameEntryView>(FindSocialModule());
                Assert.Equal(NameEntryResult.Invalid, nameEntry.SubmitName("R!"));
                Assert.Equal(BravoNor.Common.ScreenName.LANDING_SCREEN, app.Get<BravoNor.Common.ScreenLoader>().GetTopScreen().Name);

                Assert.Equal(NameEntryResult.Accepted, nameEntry.SubmitName("Rosa_7"));
                Assert.True(app.RunUntil(() => app.Get<BravoNor.Common.ScreenLoader>().GetTopScreen().Name == BravoNor.Common.ScreenName.PVP_MODE_SELECT));
                Assert.Equal("Rosa_7", app.Get<SocialService>().GetPersonaNameSetByUser());
            }
        }

        // Ends a start-up step's run: the sequence reaches it only once the step before released.
        private class StepDone : strange.extensions.command.impl.Command
        {
            public static int Count;
            public override void Execute() { Count++; }
        }

        [Fact]
        public void GameCenterSignInEndsAsCancelledOnThisPlatformAndReleasesTheStartUpStep()
        {
            using (var app = StartWithSocialModule())
            {
                var step = new strange.extensions.signal.impl.Signal();
                app.Context.commandBinder.Bind(step).InSequence().To<StartGameCenterAuthenticationCommand>().To<StepDone>();
                int before = StepDone.Count;

                step.Dispatch();

                Assert.Equal(before + 1, StepDone.Count);
                Assert.False(app.Get<SocialService>().WasPersonaAuthenticatedByGameCenter);
            }
        }

        [Fact]
        public void FriendsRanksComeFromTheServerAndPutHigherRanksFirst()
        {
            using (var app = StartWithSocialModule())
            {
                var module = FindSocialModule().GetInstance<AntFarmSocialModule>();
                var low = module.AddFriend("Aster");
                var high = module.AddFriend("Zinnia");
                app.Server.Player.PersonaSummaries[high.PersonaId] = new Newtonsoft.Json.Linq.JObject { ["Rank"] = 12 };
                app.Server.Player.PersonaSummaries[low.PersonaId] = new Newtonsoft.Json.Linq.JObject { ["Rank"] = 3 };

                app.Get<SocialService>().ShowFriendsList();
                var friends = OpenScreen<FriendsMenuView>(FindSocialModule());
                Assert.True(app.RunUntil(() => app.Get<IFriendsRankService>().GetRank(high.PersonaId) == 12));

                Assert.Equal(new[] { "Zinnia", "Aster" }, friends.GetEntries().Select(entry => entry.Friend.DisplayName));
                var badge = friends.GetEntries()[0].GetComponentInParent<HeroesFriendEntryView>().PlayerProfileView;
                Assert.Equal(12, badge.ProfileData.CurrentRank);
            }
        }

        [Fact]
        public void ChatToastsFollowThePresenceAndAFriendOnTheSameVersionCanBeChallengedIntoAMatch()
        {
            using (var app = StartWithSocialModule())
            {
                var farm = FindSocialModule();
                var module = farm.GetInstance<AntFarmSocialModule>();
                var social = app.Get<SocialService>();
                var friend = module.AddFriend("Basil");

                app.Get<SetPresenceStatusSignal>().Dispatch(HeroesPresenceKey.Store);
                module.ReceiveChatMessage(friend.PersonaId, "gg");
                Assert.Equal("Store", social.GetPresenceStatusKey());
                Assert.Null(OpenScreen<ToasterView>(farm));
                app.Get<SetPresenceStatusSignal>().Dispatch(HeroesPresenceKey.LandingScreen);
                module.ReceiveChatMessage(friend.PersonaId, "rematch?");
                Assert.Equal("Basil: rematch?", OpenScreen<ToasterView>(farm).Message);
                Assert.Equal(2, social.GetChatUnreadMessageCount());

                Assert.True(app.RunUntil(() => !app.Get<BravoNor.Common.ScreenTransitionQueue>().IsTransitionActive()));
                var challenges = farm.GetInstance<ChallengeManager>();
                Assert.False(challenges.SendChallenge(friend, null));
                Assert.Equal(HeroesCustomPresenceMetadataService.CHALLENGE_DENY_REASON_LOCAL_VERSION_IS_NEWER, challenges.LastDenialReason);
                friend.CustomGameMeta = module.CustomMetadata;
                Assert.True(challenges.SendChallenge(friend, null));

                challenges.ChallengeAccepted(module.CustomMetadata);
                var pvp = app.Get<BravoNor.Multiplayer.Networking.PvpModel>();
                Assert.True(app.RunUntil(() => pvp.OpponentPlayerId == friend.PersonaId));
                Assert.Equal("Matchmaking", app.Get<BravoNor.Common.ScreenLoader>().GetTopScreen().Name);
                Assert.Equal(BravoNor.Engine.PvpMode.PvpChallenge, pvp.Mode);
            }
        }
        [Fact]
        public void ReconciliationShowsTheServersDataOnTheConflictingPersonasAndThePickRestartsTheApp()
        {
            using (var app = StartWithSocialModule())
            {
                var farm = FindSocialModule();
                string current = app.Get<BravoNor.Identity.IdentityProvider>().GetIdentity();
                app.Server.Player.PersonaSummaries["persona-b"] = new Newtonsoft.Json.Linq.JObject { ["LastPlayed"] = 1600000000L, ["CardsCollected"] = 212 };
                IdentityData[] shown = null;
                farm.GetSignalWithParam<OnCompleteFetchDataForIdentityReconciliationSignal, IdentityData[]>().AddListener(data => shown = data);

                farm.GetSignalWithParam<StartFetchDataForIdentityReconciliationSignal, List<string>>().Dispatch(new List<string> { current, "persona-b" });
                Assert.True(app.RunUntil(() => shown != null));
                Assert.Equal(new[] { 0, 212 }, shown.Select(data => data.CardsCollected));
                Assert.Equal(1600000000L, shown[1].LastPlayed);

                farm.DispatchSignalWithValues<SaveToIdentityReconciliationHistorySignal, List<string>, string>(new List<string> { current, "persona-b" }, "persona-b");
                farm.DispatchSignal<SocialTriggerSoftRestartSignal>();
                EngineLoop.RunFrame();
                Assert.Equal("persona-b", app.Get<LocalDataProvider>().GetLocalData().ProfileSelectionHistory.Selections[0].IdentityPicked);
                Assert.True(GameObject.Find("ApplicationRoot") == null);
            }
        }
    }
}
