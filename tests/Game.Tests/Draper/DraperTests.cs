/*
 * Runs the app as a returning player and reads the requests the ad client records, filtered by
 * kind and placement name. One test checks the two interstitials loaded at session start and on
 * landing, their targeting attributes, and that the coordinator goes on at once with nothing
 * shown. The other opens the store from a native ad's OpenScreen action and checks the GetAds
 * placements and the offers shown.
 */
using System.Collections;
using System.Linq;
using BravoNor.Common;
using BravoNor.Draper;
using BravoNor.Store;
using LanroNix.DraperClient;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Draper
{
    [Collection("Engine")]
    public class DraperTests
    {
        [Fact]
        public void TheSessionStartAndLandingScreenInterstitialsAreRequestedWithTheTargetingAttributesAndNoneIsShown()
        {
            using (AppHost app = AppHost.StartReturningPlayer())
            {
                int adShown = 0;
                app.Get<DraperAdShownSignal>().AddListener(() => adShown++);
                DraperBase draper = app.Get<DraperBase>();
                // Waits until exactly two Load requests are recorded; RunUntil reports whether
                // that happened.
                Assert.True(app.RunUntil(() => draper.Requests.Count(r => r.Kind == "Load") == 2));

                Assert.Equal(new[] { DraperPlacementNames.SessionStartInterstitial, "OverHQsInterstitial" },
                    draper.Requests.Where(r => r.Kind == "Load").Select(r => r.PlacementName));
                DraperBase.Request landing = draper.Requests.Last(r => r.Kind == "Load");
                // Attribute values are strings: two heroes owned, Penelopea owned, age not
                // verified, for the returning player this host starts.
                Assert.Equal(("2", "True", "False"), (landing.Attributes["TotHeroesOwned"], landing.Attributes["HeroPenelopeaowned"], landing.Attributes["AgeVerified"]));
                var coordinator = (HeroesDraperInterstitialCoordinatorImpl)app.Get<HeroesDraperInterstitialCoordinator>();
                Assert.Equal(InterstitialCoordinatorState.Idle, coordinator.GetCurrentState());

                // The game-over flow's step: with no ad loaded it goes on at once, as not clicked.
                bool? clicked = null;
                coordinator.Load("postGameInterstitial");
                coordinator.ShowIfReady(wasClicked => clicked = wasClicked);
                // False rather than null proves the callback ran inside ShowIfReady, so the caller
                // is not left waiting.
                Assert.False(clicked);
                Assert.DoesNotContain(draper.Requests, r => r.Kind == "Show");
                Assert.Equal(0, adShown);
            }
        }

        [Fact]
        public void AnAdsOpenScreenActionShowsTheStoreWithTheTargetedOffersTheAdServiceServed()
        {
            using (AppHost app = AppHost.StartReturningPlayer())
            {
                ScreenLoader screens = app.Get<ScreenLoader>();

                // A native ad's click as its canvas hands it on.
                app.Get<HeroesNativeAdProviderActionDelegatee>().HandleAction(new Hashtable { { "action", "OpenScreen:store-packs" } }, false);

                // The action names store-packs; waiting for PersistentStore shows it is routed to
                // the store screen.
                Assert.True(app.RunUntil(() => screens.GetTopScreen().Name == "PersistentStore"));
                PersistentStoreModel store = app.Get<PersistentStoreModel>();
                Assert.True(app.RunUntil(() => store.PersistentStoreVisible && !store.IsWaitingForOffers));
                // Two GetAds requests in this order; the store then shows three offer views under
                // its packs content.
                Assert.Equal(new[] { "persistentStore", "featuredOffers" }, app.Get<DraperBase>().Requests.Where(r => r.Kind == "GetAds").Select(r => r.PlacementName));
                Assert.Equal(3, Object.FindObjectOfType<PersistentStoreView>().PacksContent.GetComponentsInChildren<StoreOfferView>().Length);
            }
        }
    }
}
