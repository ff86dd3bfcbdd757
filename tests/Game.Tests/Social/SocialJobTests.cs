/*
 * Drives the social module that start-up creates under the ApplicationRoot object. It covers
 * persona naming, adding and removing friends, friend ranks, chat toasts, challenges into a match,
 * Game Center sign-in, and identity reconciliation followed by a restart. The module is looked up
 * in the scene on each use, since the restart test destroys the root. Screens are reached by
 * scanning the module's loaded screens for a view component. StepDone counts how often a start-up
 * command sequence runs to its end.
 */
using System.Collections.Generic;
using System.Linq;
using AntFarm;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.GameCenter;
using BravoNor.LocalDataStore;
using BravoNor.Social;
using UnityEngine;
using Game.Tests.Progression;
using Xunit;

namespace Game.Tests.Social
{
    [Collection("Engine")]
    public class SocialJobTests
    {
        /// <summary>
        /// Returns null while the root object is missing, so a RunUntil poll can call this before
        /// start-up has built the root.
        /// </summary>
        private static AntFarmInterface FindSocialModule()
        {
            GameObject root = GameObject.Find("ApplicationRoot");
            return root == null ? null : root.GetComponentInChildren<AntFarmInterface>();
        }

        // The app as the host starts it, once its start-up has started the social module.
        private static AppHost StartWithSocialModule()
        {
            var app = new AppHost();
            // The null check comes first, so IsNimbleInitializeInvoked is only called once the
            // module exists.
            Assert.True(app.RunUntil(() => FindSocialModule() != null && FindSocialModule().IsNimbleInitializeInvoked()));
            return app;
        }

        private static T OpenScreen<T>(AntFarmInterface module) where T : Component
        {
            // Maps each loaded screen to its first T among its children and keeps the last
            // non-null one in the loader's order. If no screen holds a T, the result is null.
            return module.GetInstance<IScreenLoader>().GetScreenGameObjects().Select(screen => screen.GetComponentInChildren<T>()).LastOrDefault(view => view != null);
        }

        [Fact]
        public void TheStartedModuleListsTheKnownPlayersAddedAsFriendsAndNotThoseRemovedOnceThePlayerHasAName()
        {
            using (var app = StartWithSocialModule())
            {
                var module = FindSocialModule();
                var social = app.Get<SocialService>();
                bool named = false;

                // The callback only sets a flag, so the asserts below can tell when naming has
                // completed.
                social.ShowPersonaNameSelector(() => named = true);
                var nameEntry = OpenScreen<NameEntryView>(module);
                // The first name is rejected without running the callback. The second is accepted,
                // runs the callback and marks the persona name as set by the user.
                Assert.Equal(NameEntryResult.Invalid, nameEntry.SubmitName("R!"));
                Assert.Equal(NameEntryResult.Accepted, nameEntry.SubmitName("Rosa_7"));
                Assert.True(named && social.HasPersonaNameBeenSetByUser());

                social.ShowFriendsList();
                var friends = OpenScreen<FriendsMenuView>(module);
                // Adding the player's own name and an unknown name both return null, and only a
                // known player yields a result. AddFriendView is looked up afresh for each add,
                // from the screens the friends menu opened.
                Assert.Null(friends.OpenAddFriend().AddFriend("Rosa_7"));
                Assert.Null(OpenScreen<AddFriendView>(module).AddFriend("NoSuchPlayer77"));
                Assert.NotNull(OpenScreen<AddFriendView>(module).AddFriend("Basil"));
                Assert.Equal(new[] { "Basil" }, friends.GetEntries().Select(entry => entry.Friend.DisplayName));
                // The service's persona id list follows the view. It holds one friend after the
                // add and none after the removal.
                Assert.Single(social.GetFriendsPersionaIds());

                // The remove dialog is opened from the entry, and its parent view names the friend
                // it is for before removal is confirmed.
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
                // No null check here, because StartReturningPlayer is expected to have built the
                // module already.
                Assert.True(app.RunUntil(() => FindSocialModule().IsNimbleInitializeInvoked()));
                // Clears the returning player's persona name, so the PvP entry has to ask for one
                // first.
                app.Get<SocialService>().CheatResetPersonaName();
                app.Get<BravoNor.PVP.ShowPVPSignal>().Dispatch();
                var nameEntry = OpenScreen<NameEntryView>(FindSocialModule());
                Assert.Equal(NameEntryResult.Invalid, nameEntry.SubmitName("R!"));
                // While the name is invalid, the landing screen stays on top. The PvP mode select
                // appears only after a name is accepted, and that name becomes the one set by the
                // user.
                Assert.Equal(BravoNor.Common.ScreenName.LANDING_SCREEN, app.Get<BravoNor.Common.ScreenLoader>().GetTopScreen().Name);

                Assert.Equal(NameEntryResult.Accepted, nameEntry.SubmitName("Rosa_7"));
                Assert.True(app.RunUntil(() => app.Get<BravoNor.Common.ScreenLoader>().GetTopScreen().Name == BravoNor.Common.ScreenName.PVP_MODE_SELECT));
                Assert.Equal("Rosa_7", app.Get<SocialService>().GetPersonaNameSetByUser());
            }
        }

        // Ends a start-up step's run: the sequence reaches it only once the step before released.
        private class StepDone : strange.extensions.command.impl.Command
        {
            /// <summary>
            /// Static because the command binder creates and runs its own instance. Tests compare
            /// against the count read beforehand rather than resetting it.
            /// </summary>
            public static int Count;
            public override void Execute() { Count++; }
        }

        [Fact]
        public void GameCenterSignInEndsAsCancelledOnThisPlatformAndReleasesTheStartUpStep()
        {
            using (var app = StartWithSocialModule())
            {
                var step = new strange.extensions.signal.impl.Signal();
                // Binding in sequence means StepDone runs only after the authentication command
                // releases the sequence. A count one higher than before shows that the step ended
                // rather than stalling.
                app.Context.commandBinder.Bind(step).InSequence().To<StartGameCenterAuthenticationCommand>().To<StepDone>();
                int before = StepDone.Count;

                step.Dispatch();

                Assert.Equal(before + 1, StepDone.Count);
                // The sign-in ended as cancelled, so the persona is not marked as authenticated by
                // Game Center.
                Assert.False(app.Get<SocialService>().WasPersonaAuthenticatedByGameCenter);
            }
        }

        [Fact]
        public void FriendsRanksComeFromTheServerAndPutHigherRanksFirst()
        {
            using (var app = StartWithSocialModule())
            {
                // Friends are added through the module itself. Their names sort alphabetically in
                // the opposite order to their expected ranks, so the entry order shows the ranking
                // rather than the names.
                var module = FindSocialModule().GetInstance<AntFarmSocialModule>();
                var low = module.AddFriend("Aster");
                var high = module.AddFriend("Zinnia");

                app.Get<SocialService>().ShowFriendsList();
                var friends = OpenScreen<FriendsMenuView>(FindSocialModule());
                // Ranks arrive from the server asynchronously, so the test waits until the second
                // friend's rank reads 12 before checking the order.
                Assert.True(app.RunUntil(() => app.Get<IFriendsRankService>().GetRank(high.PersonaId) == 12));

                Assert.Equal(new[] { "Zinnia", "Aster" }, friends.GetEntries().Select(entry => entry.Friend.DisplayName));
                var badge = friends.GetEntries()[0].GetComponentInParent<HeroesFriendEntryView>().PlayerProfileView;
                // The first entry's profile badge shows the same server rank.
                Assert.Equal(12, badge.ProfileData.CurrentRank);
            }
        }

        [Fact]
        public void ChatToastsFollowThePresenceAndAFriendOnTheSameVersionCanBeChallengedIntoAMatchWithTheChosenDeck()
        {
            using (var app = AppHost.StartReturningPlayer())
            {
                Assert.True(app.RunUntil(() => FindSocialModule().IsNimbleInitializeInvoked()));
                var farm = FindSocialModule();
                var module = farm.GetInstance<AntFarmSocialModule>();
                var social = app.Get<SocialService>();
                // Once a friend exists, the chat messages below can come from that friend's
                // persona id.
                var friend = module.AddFriend("Basil");

                // With presence set to Store, an incoming message raises no toast but still counts
                // as unread. Back on the landing screen, the next message is toasted as sender and
                // text, making two unread.
                app.Get<SetPresenceStatusSignal>().Dispatch(HeroesPresenceKey.Store);
                module.ReceiveChatMessage(friend.PersonaId, "gg");
                Assert.Equal("Store", social.GetPresenceStatusKey());
                Assert.Null(OpenScreen<ToasterView>(farm));
                app.Get<SetPresenceStatusSignal>().Dispatch(HeroesPresenceKey.LandingScreen);
                module.ReceiveChatMessage(friend.PersonaId, "rematch?");
                Assert.Equal("Basil: rematch?", OpenScreen<ToasterView>(farm).Message);
                Assert.Equal(2, social.GetChatUnreadMessageCount());

                // The friends list is opened only once no screen transition is active.
                Assert.True(app.RunUntil(() => !app.Get<BravoNor.Common.ScreenTransitionQueue>().IsTransitionActive()));
                // GiveDeck returns the id of the new deck for the named hero, which is used later
                // to check that the match loads this deck.
                string deckId = app.GiveDeck("CptBrainz");
                social.ShowFriendsList();
                OpenScreen<FriendsMenuView>(farm).GetEntries()[0].OpenChallenge();
                var menu = OpenScreen<HeroesChallengeMenuView>(farm);
                // Picks faction Z. The first send is refused because the friend's presence
                // metadata does not match the local version. Copying the module's own metadata
                // onto the friend lets the second send go through.
                menu.SendSelectFactionNotification("Z");
                var challenges = farm.GetInstance<ChallengeManager>();
                Assert.False(menu.ChallengeMenuView.SendChallenge());
                Assert.Equal(HeroesCustomPresenceMetadataService.CHALLENGE_DENY_REASON_LOCAL_VERSION_IS_NEWER, challenges.LastDenialReason);
                friend.CustomGameMeta = module.CustomMetadata;
                Assert.True(menu.ChallengeMenuView.SendChallenge());

                // Accepting with the same metadata starts matchmaking. The PvP model is then
                // filled with the friend as opponent in challenge mode. When the game screen comes
                // up, it holds the zombie faction, the chosen deck and its hero.
                challenges.ChallengeAccepted(module.CustomMetadata);
                var pvp = app.Get<BravoNor.Multiplayer.Networking.PvpModel>();
                BravoNor.Matchmaking.MatchmakingView matchmaking = null;
                Assert.True(app.RunUntil(() => (matchmaking = Object.FindObjectOfType<BravoNor.Matchmaking.MatchmakingView>()) != null && pvp.OpponentSelectionData != null));
                Assert.Equal(("Basil", BravoNor.Engine.PvpMode.PvpChallenge), (pvp.OpponentSelectionData.PlayerName, pvp.Mode));
                Assert.True(app.RunUntil(() => app.TopScreen() == BravoNor.Game.ShowGameCommand.GAME_SCREEN_NAME));
                Assert.Equal((BravoNor.Engine.FactionType.Zombies, deckId, "CptBrainz"), (pvp.PlayerSelectionData.Faction, pvp.PlayerSelectionData.DeckId, pvp.PlayerSelectionData.HeroId));

                // The match starts: the board with both hands dealt, the engine holding the chosen deck's cards.
                BravoNor.Game.GameView board = null;
                // Five lanes and cards in both hands mark the match as started.
                Assert.True(app.RunUntil(() => (board = Object.FindObjectOfType<BravoNor.Game.GameView>()) != null && board.Lanes.Count == 5
                    && board.LocalHand.GetCards().Count > 0 && board.OpponentHand.GetCards().Count > 0));
                // The game screen runs in its own context, and its injection binder, not the
                // app's, holds the engine and game model.
                var game = ((strange.extensions.context.impl.MVCSContext)board.GetComponentInParent<BravoNor.Game.GameContextView>().context).injectionBinder;
                var engine = game.GetInstance<BravoNor.Engine.GameEngine>();
                var hero = engine.Entities.GetEntityById(game.GetInstance<GameModel>().LocalPlayerId);
                // The local player's cards are those in hand plus those still in the deck entity's
                // ordered pool. Their card guids, sorted, must equal the chosen deck's card ids,
                // sorted, so dealing neither lost nor added a card.
                var held = hero.GetComponent<Player>().Hand
                    .Concat(engine.Entities.GetEntityById(hero.GetComponent<DeckAssociation>().DeckEntityId)
                        .GetComponent<OrderedCardPool>().Entries.Select(entry => entry.EntityId))
                    .Select(id => engine.Entities.GetEntityById(id).GetComponent<Card>().Guid);
                Assert.Equal(app.Get<BravoNor.Decks.PlayerDeckProvider>().FindDeckById(deckId).Cards.OrderBy(id => id), held.OrderBy(id => id));
            }
        }
        // Marigold, a player the servers know (Resources/Social/Players.json), as the player's other persona.
        private const string OTHER_PERSONA = "7e1d3c5b9a2f4e6d8c0b1a3f5e7d9c02-20200120-052000";

        [Fact]
        public void ReconciliationShowsEachPersonasServerCountsAndThePickedPersonaGoesOnWithItsOwnDataAfterTheRestart()
        {
            using (var app = StartWithSocialModule())
            {
                var farm = FindSocialModule();
                string current = app.Get<BravoNor.Identity.IdentityProvider>().GetIdentity();
                // Sums the card counts in the server player's inventory while holding the player
                // object's lock. The wait below requires the current persona to own cards before
                // reconciliation starts.
                System.Func<int> held = () => { lock (app.Server.Player) return ((Newtonsoft.Json.Linq.JObject)app.Server.Player.Inventory["cards"]).Properties().Sum(card => (int)card.Value); };
                Assert.True(app.RunUntil(() => held() > 0));
                IdentityData[] shown = null;
                farm.GetSignalWithParam<OnCompleteFetchDataForIdentityReconciliationSignal, IdentityData[]>().AddListener(data => shown = data);

                // Data comes back in the order the ids were sent. The current identity's count
                // matches the server inventory and the other persona's is 13. The other persona's
                // last-played value is fixed, while the current one's is later.
                farm.GetSignalWithParam<StartFetchDataForIdentityReconciliationSignal, List<string>>().Dispatch(new List<string> { current, OTHER_PERSONA });
                Assert.True(app.RunUntil(() => shown != null));
                Assert.Equal(new[] { held(), 13 }, shown.Select(data => data.CardsCollected));
                Assert.Equal(1620000000L, shown[1].LastPlayed);
                Assert.True(shown[0].LastPlayed > 1620000000L);

                // The reconciliation screen's pick, as the social module sends it.
                farm.DispatchSignalWithValues<SaveToIdentityReconciliationHistorySignal, List<string>, string>(new List<string> { current, OTHER_PERSONA }, OTHER_PERSONA);
                // The soft restart destroys the application root within a single frame.
                farm.DispatchSignal<SocialTriggerSoftRestartSignal>();
                EngineLoop.RunFrame();
                Assert.True(GameObject.Find("ApplicationRoot") == null);

                // Relaunch starts a new host after the restart. It resolves the picked persona as
                // its identity and loads that persona's own gems and sparks.
                using (var next = app.Relaunch())
                {
                    Assert.True(next.RunUntil(() => next.Get<BravoNor.Identity.IdentityProvider>().HasIdentity()));
                    Assert.Equal(OTHER_PERSONA, next.Get<BravoNor.Identity.IdentityProvider>().GetIdentity());
                    var inventory = next.Get<BravoNor.Inventory.PlayerInventoryHolder>();
                    Assert.True(next.RunUntil(() => inventory.GetLocalPlayerInventory().GemsEarned == 75));
                    Assert.Equal(140, inventory.GetLocalPlayerInventory().Sparks);
                }
            }
        }
    }
}
