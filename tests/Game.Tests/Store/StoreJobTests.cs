using System.Linq;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.HeroReward;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Nimble.Mtx;
using BravoNor.PackOpening;
using BravoNor.Purchasing;
using BravoNor.Store;
using LanroNix.DraperClient;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Store
{
    // The store's jobs from the app's start, for a returning player on the landing screen. The store button lives
    // in the top HUD, a scene object the stand-in does not build, so the store opens by the button mediator's signal;
    // with no targeted offers (the ad stand-in serves none) no offer button shows, so purchases start by the signal
    // the store's buy buttons dispatch.
    [Collection("Engine")]
    public class StoreJobTests
    {
        private const string GOLD_PACK = "com.bravonor.heroes.gold_pack";
        private const string GEMS_100 = "com.bravonor.heroes.gems_100";
        private const string SILVER_PACK = "com.bravonor.heroes.silver_pack";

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
            app.Get<SyncDataCompleteSignal>().AddOnce(results => synced = true);
            foreach (SyncDataType type in types)
            {
                app.Get<ISyncCoordinator>().RequestSyncLevel(type, SyncLevelRequired.Always);
            }
            app.Get<ISyncCoordinator>().SyncData();
            Assert.True(app.RunUntil(() => synced));
        }

        // Buys as the store's buy button does; answers the result, the message shown (dismissed at once) and whether it finished.
        private static (PurchaseRequestResult?, string, bool) Buy(AppHost app, string platformSku)
        {
            PurchaseRequestResult? result = null;
            string message = null;
            bool done = false;
            app.Get<PurchaseRequestCompletedSignal>().AddOnce((sku, r) => result = r);
            app.Get<ShowGenericErrorMessageBoxSignal>().AddOnce(p => { message = p.MessageText; p.OnDialogDismissed(); });
            app.Get<HandlePurchaseOrPopGemStoreSignal>().Dispatch(platformSku, () => done = true);
            app.RunUntil(() => done);
            return (result, message, done);
        }

        private static PlayerInventory Inventory(AppHost app)
        {
            return app.Get<PlayerInventoryHolder>().GetLocalPlayerInventory();
        }

        private static void GiveOnServer(AppHost app, string field, int amount)
        {
            lock (app.Server.Player)
            {
                app.Server.Player.Inventory[field] = amount;
            }
            Sync(app, SyncDataType.PlayerInventory);
        }

        [Fact]
        public void OpeningTheStoreWithNoTargetedOffersLoadsTheCatalogAndShowsTheOfflineMessage()
        {
            using (var app = Start())
            {
                app.Get<ShowStoreSignal>().Dispatch(StoreTab.Default);

                PersistentStoreModel store = app.Get<PersistentStoreModel>();
                Assert.True(app.RunUntil(() => store.PersistentStoreVisible && !store.IsWaitingForOffers));
                Assert.Equal("PersistentStore", app.TopScreen());
                Assert.True(Object.FindObjectOfType<PersistentStoreView>().OfflineMessage.activeSelf);
                Assert.NotNull(app.Get<ValidationAndParsing.CatalogHolder>().GetCatalog().GetSkuFromPlatformIdentifier(GOLD_PACK));
                Assert.Contains(app.Get<DraperBase>().Requests, r => r.Kind == "GetAds" && r.PlacementName == "persistentStore");
                Assert.Null(app.Get<StoreOffersHolder>().GetStoreOffers());
                Assert.Null(Object.FindObjectOfType<StoreTutorialView>());
            }
        }

        [Fact]
        public void BuyingAPackWithGemsIsFulfilledByTheServerAndTheSyncBringsThePackHome()
        {
            using (var app = Start())
            {
                GiveOnServer(app, "gemsEarned", 150);

                var (result, message, done) = Buy(app, GOLD_PACK);

                Assert.Equal((PurchaseRequestResult.Success, null, true), (result, message, done));
                Assert.Equal(50, Inventory(app).GetTotalGems());
                UnopenedBoosterPack pack = Assert.Single(Inventory(app).UnopenedBoosterPacks);
                Assert.Equal(("Gold", 5), (pack.PackTypeId, pack.Contents.Count));
                Assert.Equal(1, app.Get<PurchaseInfoProvider>().PurchaseCountForProduct("gold_pack"));
                Assert.Equal("LandingScreen", app.TopScreen());
            }
        }

        [Fact]
        public void RealMoneyPurchaseIsAnsweredUnpaidGrantsNothingAndTellsThePlayer()
        {
            using (var app = Start())
            {
                var (result, message, done) = Buy(app, GEMS_100);

                Assert.Equal((PurchaseRequestResult.PlatformPurchaseErrorNotCharged, "PURCHASE_ERROR_NOT_CHARGED", true), (result, message, done));
                Assert.Equal(0, Inventory(app).GetTotalGems());
                Assert.Empty(app.Server.Player.RefusedReceipts);
                Assert.Empty(app.Get<UnfulfilledPurchaseTracker>().GetUnfulfilledPurchaseReceipts());
            }
        }

        [Fact]
        public void APaidPurchaseTheServerRefusesIsSettledWithoutGrantingAnything()
        {
            using (var app = Start())
            {
                NimbleBridge_MTX.SetNextPurchasePaidByTest(GEMS_100);

                var (result, message, done) = Buy(app, GEMS_100);

                Assert.Equal((PurchaseRequestResult.FulfillRvsFailure, "PURCHASE_ERROR"), (result, message));
                Assert.Equal(GEMS_100, (string)Assert.Single(app.Server.Player.RefusedReceipts)["PlatformSku"]);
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
                app.Get<HeroesNimbleMtxFactory>().GetInstance().PurchaseItem(GEMS_100, transaction => { });
                app.Get<NimbleRecoveredTransactionHandler>().RegisterRecoveredTransactions();
                Assert.Single(app.Get<UnfulfilledPurchaseTracker>().GetUnfulfilledPurchaseReceipts());
                bool done = false;

                app.Get<HandleFulfillAllUnfulfilledPurchasesSignal>().Dispatch(() => done = true);

                Assert.True(app.RunUntil(() => done));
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
                    app.Server.Player.PurchaseHistory["ProductPurchaseCounts"] = new JObject { ["gems_550"] = 2 };
                    app.Server.Player.PurchaseHistory["LifetimeCashSpend"] = 1998;
                }
                var history = app.Get<PurchaseInfoProvider>();

                Sync(app, SyncDataType.PurchaseHistory);

                Assert.Equal(2, history.GetTotalPurchasesCount());
                Assert.Equal(1998L, history.GetTotalCashSpendInCents());
            }
        }

        [Fact]
        public void OpeningPacksShowsEachPackThenClearsThemHereAndOnTheServer()
        {
            using (var app = Start())
            {
                lock (app.Server.Player)
                {
                    ((JArray)app.Server.Player.Inventory["unopenedPacks"]).Add(new JObject
                    {
                        ["PackTypeId"] = "Gold", ["Contents"] = new JArray(new JObject { ["Id"] = "3", ["IsHero"] = false })
                    });
                }
                Sync(app, SyncDataType.PlayerInventory);

                // As the store does when it finds unopened packs.
                app.Get<InitializePackOpeningSceneFromPlayerInventorySignal>().Dispatch();

                PackOpeningOverlayView view = null;
                Assert.True(app.RunUntil(() => (view = Object.FindObjectOfType<PackOpeningOverlayView>()) != null && view.PacksLeftText.text == "1"));
                Assert.True(app.Give("OpenButton"));
                Assert.Equal(("SolarFlareBloom", "0"), (view.Panel.GetComponent<TMPro.TextMeshProUGUI>().text, view.PacksLeftText.text));
                Assert.True(app.Give("DoneButton"));
                Assert.True(app.RunUntil(() => ((JArray)app.Server.Player.Inventory["unopenedPacks"]).Count == 0));
                Assert.False(app.Get<UnopenedPacksService>().HasPacksToOpen());
                Assert.True(app.RunUntil(() => app.TopScreen() == "LandingScreen"));
            }
        }

        [Fact]
        public void TheStoreTutorialSeenSignalsSetTheTagsTheTutorialModelReads()
        {
            using (var app = Start())
            {
                UserService user = app.Get<UserService>();

                app.Get<LandingScreenStoreTutorialSeenSignal>().Dispatch();
                Assert.Equal((1, 0), (user.GetTagValue(UserTag.HasSeenStore), user.GetTagValue(UserTag.TutorialSeenStoreOffers)));
                app.Get<StoreTutorialSeenSignal>().Dispatch();
                Assert.Equal(1, user.GetTagValue(UserTag.TutorialSeenStoreOffers));
                Assert.False(app.Get<StoreTutorialModel>().NeedsToSeeStoreTutorial());
            }
        }

        [Fact]
        public void TheHeroRewardChoiceOffersUnownedHeroesAndGrantsThePickedOne()
        {
            using (var app = Start())
            {
                HeroRewardChoiceConfig choice = app.Get<HeroRewardChoiceConfigBuilder>().Build(HeroRewardChoice.Plants1);
                Assert.Equal(new[] { "GreenShadow" }, choice.HeroIds);

                // As the game-over flow does after a won match.
                app.Get<HeroRewardChoiceUnlockedSignal>().Dispatch(choice, "LandingScreen");

                HeroRewardChoiceView view = null;
                Assert.True(app.RunUntil(() => (view = Object.FindObjectOfType<HeroRewardChoiceView>()) != null && view.FirstHeroName.text == "GreenShadow"));
                Assert.False(view.SecondHeroButton.gameObject.activeSelf);
                Assert.True(app.Give("FirstHeroButton"));
                Assert.Contains("GreenShadow", Inventory(app).Heroes.Keys);
                Assert.Equal(new[] { "TheSmash" }, app.Get<HeroRewardChoiceConfigBuilder>().Build(HeroRewardChoice.Zombies1).HeroIds);
            }
        }

        [Fact]
        public void SilverPacksAreBoughtHereWhileTheSilverLastsThenRefused()
        {
            using (var app = Start())
            {
                GiveOnServer(app, "silverAcquired", 150);

                Assert.Equal(PurchaseRequestResult.Success, Buy(app, SILVER_PACK).Item1);
                Assert.Equal(50, Inventory(app).GetAvailableSilver());
                UnopenedBoosterPack pack = Assert.Single(app.Get<UnopenedPacksService>().GetPacksToOpen());
                Assert.Equal(3, pack.Contents.Count);

                var (result, message, done) = Buy(app, SILVER_PACK);
                Assert.Equal((PurchaseRequestResult.FulfillInsufficientCurrency, "PURCHASE_ERROR_INSUFFICIENT_CURRENCY", true), (result, message, done));
                Assert.Equal(50, Inventory(app).GetAvailableSilver());
            }
        }

        [Fact]
        public void AGemPackTheLocalGemsCannotPayOpensTheOutOfCurrencyGemStoreAndClosingItEndsThePurchase()
        {
            using (var app = Start())
            {
                ValidationAndParsing.Sku attempted = null;
                bool done = false;
                app.Get<ShowGemStoreSignal>().AddListener((sku, action) => attempted = sku);

                app.Get<HandlePurchaseOrPopGemStoreSignal>().Dispatch(GOLD_PACK, () => done = true);

                PersistentStoreModel store = app.Get<PersistentStoreModel>();
                OutOfCurrencyStoreView view = null;
                Assert.True(app.RunUntil(() => (view = Object.FindObjectOfType<OutOfCurrencyStoreView>()) != null && !store.IsWaitingForOffers));
                Assert.Equal("gold_pack", attempted.Id);
                Assert.Equal("OutOfCurrencyStore", app.TopScreen());
                Assert.False(done);
                // What the close button calls (its click is wired in the prefab, not in the stand-in's placeholder).
                view.OnCloseButtonClicked();
                Assert.True(app.RunUntil(() => done && app.TopScreen() == "LandingScreen"));
                Assert.Empty(app.Server.Player.RefusedReceipts);
                Assert.Equal(0, Inventory(app).GetTotalGems());
            }
        }
    }
}
