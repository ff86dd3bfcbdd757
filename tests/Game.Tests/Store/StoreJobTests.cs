/*
 * Drives the store end to end through the running app. Each test starts a returning player and
 * waits out the start's server sync, then acts through signals and taps and checks the screen, the
 * local inventory and the server's player record. The helpers share one pattern: they add a
 * one-shot listener for the outcome signal before dispatching, then pump the app with RunUntil
 * until a condition holds, so a signal raised during the dispatch is still heard. Server data is
 * changed under a lock on the player record and pulled in by a forced sync, which is why
 * GiveOnServer syncs after every write.
 */
using System.Linq;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.HeroReward;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.LandingScreen;
using BravoNor.Nimble.Mtx;
using BravoNor.PackOpening;
using BravoNor.Purchasing;
using BravoNor.Store;
using LanroNix.DraperClient;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Store
{
    // The store's jobs from the app's start, for a returning player on the landing screen. The store button lives
    // in the top HUD, a scene object the stand-in does not build, so the store opens by the button mediator's signal;
    // its offers are the ones the ad stand-in serves from the shipped files, bought by tapping their buttons. The
    // purchase error paths start by the signal those buttons dispatch.
    [Collection("Engine")]
    public class StoreJobTests
    {
        /// <summary>
        /// Platform SKUs as the purchase signals carry them; offer automation ids are built by
        /// prefixing these, and the combo offer's id joins two of them with an underscore.
        /// </summary>
        private const string GOLD_PACK = "com.bravonor.heroes.gold_pack";
        private const string GEMS_100 = "com.bravonor.heroes.gems_100";
        private const string SILVER_PACK = "com.bravonor.heroes.silver_pack";
        private const string GOLD_PACK_X3 = "com.bravonor.heroes.gold_pack_x3";

        // A returning player on the landing screen once the start's server sync is over (a purchase's sync then is
        // the next one to complete, and no answer from the start overwrites the inventory).
        private static AppHost Start()
        {
            AppHost app = AppHost.StartReturningPlayer();
            Sync(app);
            return app;
        }

        // Syncs the data types with the server as the app's sync coordinator does, and waits for the sync to end.
        private static void Sync(AppHost app, params SyncDataType[] types)
        {
            bool synced = false;
            // The listener goes on before SyncData is called, so a completion raised during that
            // call is not missed.
            app.Get<SyncDataCompleteSignal>().AddOnce(results => synced = true);
            // Each listed type is forced to sync whatever its state; with no types, the call only
            // runs SyncData.
            foreach (SyncDataType type in types)
            {
                app.Get<ISyncCoordinator>().RequestSyncLevel(type, SyncLevelRequired.Always);
            }
            app.Get<ISyncCoordinator>().SyncData();
            // RunUntil answers false when it stops waiting without the condition, which fails the
            // test here.
            Assert.True(app.RunUntil(() => synced));
        }

        // Buys as the store's buy button does; answers the result, the message shown (dismissed at once) and whether it finished.
        private static (PurchaseRequestResult?, string, bool) Buy(AppHost app, string platformSku)
        {
            // result stays null and message stays null if their signals never fire during the
            // wait.
            PurchaseRequestResult? result = null;
            string message = null;
            bool done = false;
            app.Get<PurchaseRequestCompletedSignal>().AddOnce((sku, r) => result = r);
            // The dialog is dismissed inside the handler, so the purchase flow can go on and call
            // back done.
            app.Get<ShowGenericErrorMessageBoxSignal>().AddOnce(p => { message = p.MessageText; p.OnDialogDismissed(); });
            app.Get<HandlePurchaseOrPopGemStoreSignal>().Dispatch(platformSku, () => done = true);
            // The wait's answer is not asserted here; a flow that never calls back returns done as
            // false for the caller to check.
            app.RunUntil(() => done);
            return (result, message, done);
        }

        private static PlayerInventory Inventory(AppHost app)
        {
            return app.Get<PlayerInventoryHolder>().GetLocalPlayerInventory();
        }

        private static void GiveOnServer(AppHost app, string field, int amount)
        {
            // Writes to the server's player record are made under a lock on that record. The value
            // is set outright, so 230 replaces whatever was there, and the inventory sync then
            // brings it into the local inventory.
            lock (app.Server.Player)
            {
                app.Server.Player.Inventory[field] = amount;
            }
            Sync(app, SyncDataType.PlayerInventory);
        }

        // Opens the store as the HUD's store button does and waits for its offers.
        private static PersistentStoreView OpenStore(AppHost app)
        {
            app.Get<ShowStoreSignal>().Dispatch(StoreTab.Default);
            PersistentStoreModel store = app.Get<PersistentStoreModel>();
            // Visibility alone is not enough: IsWaitingForOffers must also clear, or the tab
            // contents could be read before they are filled.
            Assert.True(app.RunUntil(() => store.PersistentStoreVisible && !store.IsWaitingForOffers));
            return Object.FindObjectOfType<PersistentStoreView>();
        }

        private static string[] OfferIds(Transform tabContent)
        {
            // Ids come back in hierarchy order under the tab, which is the order the tests compare
            // against.
            return tabContent.GetComponentsInChildren<AutomationFindable>().Select(o => o.AutomationId).ToArray();
        }

        private static T Offer<T>(string automationId) where T : Component
        {
            // Single throws when no offer, or more than one, carries the id, so an id must be
            // unique across every open view, overlays included.
            return Object.FindObjectsOfType<AutomationFindable>().Single(o => o.AutomationId == automationId).GetComponent<T>();
        }

        // A tap on a button the offer shows.
        private static void Tap(AppHost app, Button button)
        {
            // A button may become active or interactable some frames after its offer appears,
            // hence the wait; the click is then sent straight to the button's click handlers
            // without any raycast.
            Assert.True(app.RunUntil(() => button.gameObject.activeInHierarchy && button.IsInteractable()));
            ExecuteEvents.Execute(button.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        }

        // Opens the packs the store shows after a purchase: each pack's Open, then Done, back to the store.
        private static void OpenPacks(AppHost app, int packs)
        {
            // The store must have left the top and the pack overlay must exist before any button
            // is given; each Give is asserted, so every Open press must find its button.
            Assert.True(app.RunUntil(() => app.TopScreen() != "PersistentStore" && Object.FindObjectOfType<PackOpeningOverlayView>() != null));
            for (int i = 0; i < packs; i++)
            {
                Assert.True(app.Give("OpenButton"));
            }
            Assert.True(app.Give("DoneButton"));
            // Both must hold before returning: the store back on top and the overlay gone.
            Assert.True(app.RunUntil(() => app.TopScreen() == "PersistentStore" && Object.FindObjectOfType<PackOpeningOverlayView>() == null));
        }

        [Fact]
        public void OpeningTheStoreShowsTheShippedOffersInEachTabWithTheSilverPacksTheSyncedSilverBuys()
        {
            using (var app = Start())
            {
                PersistentStoreView store = OpenStore(app);

                Assert.Equal("PersistentStore", app.TopScreen());
                Assert.Equal(new[] { "StoreOfferPack_" + GOLD_PACK, "StoreOfferPackCombo_" + GOLD_PACK + "_" + GOLD_PACK_X3, "StoreOfferPack_" + SILVER_PACK },
                    OfferIds(store.PacksContent));
                Assert.Equal(new[] { "StoreOfferGem_" + GEMS_100, "StoreOfferGem_com.bravonor.heroes.gems_550", "StoreOfferGem_com.bravonor.heroes.gems_1200" },
                    OfferIds(store.GemsContent));
                Assert.Equal(new[] { "StoreOfferPack_com.bravonor.heroes.starter_bundle" }, OfferIds(store.FeaturedContent));
                Assert.True(store.PacksTab.gameObject.activeSelf);
                SingleSkuStoreOfferView gold = Offer<SingleSkuStoreOfferView>("StoreOfferPack_" + GOLD_PACK);
                // The gold pack costs 100 gems, matching the purchase test where 150 gems fall to
                // 50 after one pack.
                Assert.Equal(("Gold Pack", "100"), (gold.Heading.text, gold.Price.text));
                SingleSkuStoreOfferView silver = Offer<SingleSkuStoreOfferView>("StoreOfferPack_" + SILVER_PACK);
                // With no silver the counter shows 0; it counts the whole packs the silver covers.
                Assert.True(app.RunUntil(() => silver.SilverPackCounterView.CountText.text == "0"));

                // At 100 silver a pack (150 falls to 50 after one buy in the purchase test), 230
                // silver covers 2 whole packs.
                GiveOnServer(app, "silverAcquired", 230);
                // No wait is needed: GiveOnServer has already waited for the sync, and the counter
                // is updated by then.
                Assert.Equal("2", silver.SilverPackCounterView.CountText.text);

                // The tab buttons' clicks, as the art wires them to the view.
                store.GemsButtonPressed();
                Assert.Equal((false, true), (store.PacksTab.gameObject.activeSelf, store.GemsTab.gameObject.activeSelf));
                // Gem offers show a real-money price string, unlike the gem-priced packs.
                Assert.Equal("1.99 USD", Offer<SingleSkuStoreOfferView>("StoreOfferGem_" + GEMS_100).Price.text);
                store.FeaturedButtonPressed();
                Assert.True(store.FeaturedTab.gameObject.activeSelf);
            }
        }

        [Fact]
        public void PacksBoughtInTheStoreWithGemsAndWithSilverAreOpenedThereAndClearedOnTheServer()
        {
            using (var app = Start())
            {
                // 150 of each pays for exactly one 100-gem gold pack and one 100-silver pack,
                // leaving 50 of each.
                GiveOnServer(app, "gemsEarned", 150);
                GiveOnServer(app, "silverAcquired", 150);
                OpenStore(app);

                Tap(app, Offer<SingleSkuStoreOfferView>("StoreOfferPack_" + GOLD_PACK).BuyButton);
                OpenPacks(app, 1);
                Assert.Equal(50, Inventory(app).GetTotalGems());
                // Purchase counts are keyed by the bare product id, not the platform SKU.
                Assert.Equal(1, app.Get<PurchaseInfoProvider>().PurchaseCountForProduct("gold_pack"));

                Tap(app, Offer<SingleSkuStoreOfferView>("StoreOfferPack_" + SILVER_PACK).BuyButton);
                OpenPacks(app, 1);
                Assert.Equal(50, Inventory(app).GetAvailableSilver());
                // Polled because the server's record is cleared as the opened packs are reported;
                // the array must be empty once both packs are opened.
                Assert.True(app.RunUntil(() => ((JArray)app.Server.Player.Inventory["unopenedPacks"]).Count == 0));
                string message = null;
                // The listener goes on before the tap, so the insufficient-currency message is
                // caught and dismissed.
                app.Get<ShowGenericErrorMessageBoxSignal>().AddOnce(p => { message = p.MessageText; p.OnDialogDismissed(); });
                Tap(app, Offer<SingleSkuStoreOfferView>("StoreOfferPack_" + SILVER_PACK).BuyButton);
                Assert.True(app.RunUntil(() => message == "PURCHASE_ERROR_INSUFFICIENT_CURRENCY"));
                // The failed buy leaves no pack waiting to be opened.
                Assert.False(app.Get<UnopenedPacksService>().HasPacksToOpen());
                // 50 silver covers no 100-silver pack, so the counter falls to 0.
                Assert.Equal("0", Offer<SingleSkuStoreOfferView>("StoreOfferPack_" + SILVER_PACK).SilverPackCounterView.CountText.text);
            }
        }

        [Fact]
        public void RealMoneyPurchaseIsAnsweredUnpaidGrantsNothingAndTellsThePlayer()
        {
            using (var app = Start())
            {
                // No paid flag is set on the purchase bridge, so the real-money purchase comes
                // back as not charged.
                var (result, message, done) = Buy(app, GEMS_100);

                // done is true, so the flow calls back even when the purchase fails.
                Assert.Equal((PurchaseRequestResult.PlatformPurchaseErrorNotCharged, "PURCHASE_ERROR_NOT_CHARGED", true), (result, message, done));
                Assert.Equal(0, Inventory(app).GetTotalGems());
                // Nothing reached the server: no receipt is refused and none is left waiting
                // locally.
                Assert.Empty(app.Server.Player.RefusedReceipts);
                Assert.Empty(app.Get<UnfulfilledPurchaseTracker>().GetUnfulfilledPurchaseReceipts());
            }
        }

        [Fact]
        public void APaidPurchaseTheServerRefusesIsSettledWithoutGrantingAnything()
        {
            using (var app = Start())
            {
                // Marks the next purchase of this SKU as paid, so its receipt goes on to the
                // server, which refuses it here.
                NimbleBridge_MTX.SetNextPurchasePaidByTest(GEMS_100);

                var (result, message, done) = Buy(app, GEMS_100);

                Assert.Equal((PurchaseRequestResult.FulfillRvsFailure, "PURCHASE_ERROR"), (result, message));
                // The refused receipt is kept on the server's record with its SKU.
                Assert.Equal(GEMS_100, (string)Assert.Single(app.Server.Player.RefusedReceipts)["PlatformSku"]);
                // Both the local tracker and the bridge's recovered list are emptied, so the
                // refused purchase is not tried again.
                Assert.Empty(app.Get<UnfulfilledPurchaseTracker>().GetUnfulfilledPurchaseReceipts());
                Assert.Empty(NimbleBridge_MTX.GetComponent().GetRecoveredTransactions());
                Assert.Equal(0, Inventory(app).GetTotalGems());
            }
        }

        [Fact]
        public void UnfulfilledPurchasesRecoveredFromNimbleAreSentForFulfilment()
        {
            using (var app = Start())
            {
                NimbleBridge_MTX.SetNextPurchasePaidByTest(GEMS_100);
                // A paid purchase made straight through the bridge, outside the store flow, leaves
                // a transaction the bridge reports as recovered; registering it puts exactly one
                // receipt in the tracker.
                app.Get<HeroesNimbleMtxFactory>().GetInstance().PurchaseItem(GEMS_100, transaction => { });
                app.Get<NimbleRecoveredTransactionHandler>().RegisterRecoveredTransactions();
                Assert.Single(app.Get<UnfulfilledPurchaseTracker>().GetUnfulfilledPurchaseReceipts());
                bool done = false;

                // The signal sends every tracked receipt for fulfilment and calls back once all
                // are handled.
                app.Get<HandleFulfillAllUnfulfilledPurchasesSignal>().Dispatch(() => done = true);

                Assert.True(app.RunUntil(() => done));
                // The server refuses the receipt as in the paid-purchase test, yet fulfilment
                // still clears both lists.
                Assert.Single(app.Server.Player.RefusedReceipts);
                Assert.Empty(app.Get<UnfulfilledPurchaseTracker>().GetUnfulfilledPurchaseReceipts());
                Assert.Empty(NimbleBridge_MTX.GetComponent().GetRecoveredTransactions());
            }
        }

        [Fact]
        public void PurchaseHistorySyncKeepsTheServersCounts()
        {
            using (var app = Start())
            {
                lock (app.Server.Player)
                {
                    // gems_550 bought twice; LifetimeCashSpend is in cents, so 1998 is 19.98 spent
                    // in all.
                    app.Server.Player.PurchaseHistory["ProductPurchaseCounts"] = new JObject { ["gems_550"] = 2 };
                    app.Server.Player.PurchaseHistory["LifetimeCashSpend"] = 1998;
                }
                // Taken before the sync, so the same provider is read after it.
                var history = app.Get<PurchaseInfoProvider>();

                Sync(app, SyncDataType.PurchaseHistory);

                // The total is taken from the server's per-product counts: the single entry of 2
                // gives 2.
                Assert.Equal(2, history.GetTotalPurchasesCount());
                Assert.Equal(1998L, history.GetTotalCashSpendInCents());
            }
        }

        // Needs Crazy Dave's animator states: his intro and outro end only there.
        [Fact]
        public void APlayerWhoCanPayTheTutorialOfferMeetsTheLandingScreenStoreTutorialThenTheStoreTutorialUntilBuyingIt()
        {
            using (var app = Start())
            {
                // 150 gems cover the 100-gem gold pack the tutorial points to.
                GiveOnServer(app, "gemsEarned", 150);
                bool started = false;
                // Added before the landing screen is shown, so the tutorial's start is not missed.
                app.Get<LandingScreenStoreTutorialStartSignal>().AddOnce(() => started = true);
                UserService user = app.Get<UserService>();

                // As the collection screen's back button does.
                app.Get<ShowLandingScreenSignal>().Dispatch();

                Assert.True(app.RunUntil(() => started && app.TopScreen() == "LandingScreenStoreTutorial"));
                // Showing the tutorial sets the HasSeenStore tag to 1.
                Assert.True(app.RunUntil(() => user.GetTagValue(UserTag.HasSeenStore) == 1));
                // The player taps through Crazy Dave's messages until the store opens on its own tutorial.
                PersistentStoreView store = null;
                // Holds each distinct bubble text in order; a text is added only when it differs
                // from the last one, since the same text stays up across many frames.
                var said = new System.Collections.Generic.List<string>();
                try
                {
                    Assert.True(app.RunUntil(() =>
                    {
                        string bubble = Object.FindObjectOfType<CrazyDaveView>()?.SpeechBubbleText.text;
                        if (!string.IsNullOrEmpty(bubble) && bubble != said.LastOrDefault())
                        {
                            said.Add(bubble);
                        }
                        // A touch begins on every frame of the wait to tap through the messages;
                        // the finally clears it so later tests see no held touch.
                        Input.SetTouches(new Touch { phase = TouchPhase.Began });
                        store = app.TopScreen() == "PersistentStore" ? Object.FindObjectOfType<PersistentStoreView>() : null;
                        // The wait ends only when the store is on top with its tutorial view, the
                        // offers tag is set and exactly four messages were seen.
                        return store != null && Object.FindObjectOfType<StoreTutorialView>() != null && user.GetTagValue(UserTag.TutorialSeenStoreOffers) == 1 && said.Count == 4;
                    }));
                }
                finally
                {
                    Input.SetTouches();
                }
                Assert.Equal(new[] { "Psst, neighbor! I've got something special for you in the store.", "Let's go take a look!",
                    "Here it is: a pack of cards, just for you.", "Tap the offer to buy it." }, said);
                // While the store tutorial runs, the packs tab does not scroll vertically; buying
                // the offer gives the scrolling back.
                Assert.False(((ScrollRect)store.PacksTab).vertical);

                Tap(app, Offer<SingleSkuStoreOfferView>("StoreOfferPack_" + GOLD_PACK).BuyButton);
                Assert.True(((ScrollRect)store.PacksTab).vertical);
                OpenPacks(app, 1);
                // Opening the bought pack ends the need for the store tutorial.
                Assert.False(app.Get<StoreTutorialModel>().NeedsToSeeStoreTutorial());
            }
        }

        [Fact]
        public void TheHeroRewardChoiceOffersUnownedHeroesAndGrantsThePickedOne()
        {
            using (var app = Start())
            {
                HeroRewardChoiceConfig choice = app.Get<HeroRewardChoiceConfigBuilder>().Build(HeroRewardChoice.Plants1);
                // Plants1 yields a single hero here, so the choice view shows one hero and hides
                // the second button.
                Assert.Equal(new[] { "GreenShadow" }, choice.HeroIds);

                // As the game-over flow does after a won match.
                app.Get<HeroRewardChoiceUnlockedSignal>().Dispatch(choice, "LandingScreen");

                HeroRewardChoiceView view = null;
                Assert.True(app.RunUntil(() => (view = Object.FindObjectOfType<HeroRewardChoiceView>()) != null && view.FirstHeroName.text == "GreenShadow"));
                Assert.False(view.SecondHeroButton.gameObject.activeSelf);
                // Giving the first hero's button grants that hero to the local inventory.
                Assert.True(app.Give("FirstHeroButton"));
                Assert.Contains("GreenShadow", Inventory(app).Heroes.Keys);
                // The zombie side's choice is built separately and yields its own single hero.
                Assert.Equal(new[] { "TheSmash" }, app.Get<HeroRewardChoiceConfigBuilder>().Build(HeroRewardChoice.Zombies1).HeroIds);
            }
        }

        [Fact]
        public void AGemPackTheGemsCannotPayOpensTheOutOfCurrencyGemStoreAndClosingItGoesBackToTheStore()
        {
            using (var app = Start())
            {
                // No gems were given, so the 100-gem gold pack can't be paid and the
                // out-of-currency store opens in place of a purchase.
                OpenStore(app);

                Tap(app, Offer<SingleSkuStoreOfferView>("StoreOfferPack_" + GOLD_PACK).BuyButton);

                OutOfCurrencyStoreView view = app.Shown<OutOfCurrencyStoreView>("OutOfCurrencyStore");
                // Its gem offers load after the view appears, hence the wait before reading them.
                Assert.True(app.RunUntil(() => OfferIds(view.GemsContent).Length > 0));
                // The order differs from the main store's gem tab: 1200 first, then 100; the
                // attempted SKU is kept as the bare product id.
                Assert.Equal(new[] { "StoreOfferGem_com.bravonor.heroes.gems_1200", "StoreOfferGem_" + GEMS_100 }, OfferIds(view.GemsContent));
                Assert.Equal("gold_pack", view.AttemptedSku.Id);
                // The player scrolls the offers.
                ((ScrollRect)view.GemsTab).verticalNormalizedPosition = 0.25f;
                // Compared to 3 decimal places, since the scroll position is a float.
                Assert.Equal(0.25f, ((ScrollRect)view.GemsTab).verticalNormalizedPosition, 3);
                // What the close button calls (its click is wired in the prefab, not in the stand-in's placeholder).
                view.OnCloseButtonClicked();
                Assert.True(app.RunUntil(() => app.TopScreen() == "PersistentStore" && Object.FindObjectOfType<OutOfCurrencyStoreView>() == null));
                // Closing charges nothing and sends nothing to the server.
                Assert.Empty(app.Server.Player.RefusedReceipts);
                Assert.Equal(0, Inventory(app).GetTotalGems());
            }
        }
    }
}
