using System;
using System.Linq;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.GameOver;
using BravoNor.HeroReward;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Nimble.Mtx;
using BravoNor.PackOpening;
using BravoNor.Purchasing;
using BravoNor.Store;
using Newtonsoft.Json.Linq;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Store
{
    [Collection("Engine")]
    public class StoreJobTests
    {
        private const string GOLD_PACK = "com.bravonor.heroes.gold_pack";
        private const string GEMS_100 = "com.bravonor.heroes.gems_100";
        private const string SILVER_PACK = "com.bravonor.heroes.silver_pack";

        private class GameOverFlow : GameOverFlowCoordinator
        {
            public int PackOpeningsFinished, HeroRewardsShown;
            public void StartGameOverFlow(GameOverCoordinationRequest request) { }
            public void GameOverScreenFinishedAnimating() { }
            public void RewardScreenFinished() { }
            public void StartListeningForWinGameWebRequest() { }
            public void StopListeningForWinGameWebRequest() { }
            public void HandleStarRewardsScreenFinished() { }
            public void HandleOneClickPurchaseFlowStarted() { }
            public void HandleOneClickPurchaseFlowFinished() { }
            public void HandlePackOpeningFinished() { PackOpeningsFinished++; }
            public void HandleExtraScreenShown() { }
            public GameOverCoordinationRequest GetRequest() { return null; }
            public void HeroRewardScreenShowed() { HeroRewardsShown++; }
            public void HandleExtraScreenClosed() { }
            public void HandleQuestRollupDone() { }
            public void FinishGameOverFlow(GameOverFlowFinalAction finalAction) { }
            public void SoundBanksSwapped() { }
        }

        private class Request : SyncRequest
        {
            public bool? Success;
            public override void OnCompletion(bool success) { Success = success; }
        }

        // Buys as the store's buy button does; answers the result, the message shown (dismissed at once) and whether it finished.
        private static (PurchaseRequestResult?, string, bool) Buy(StoreJobContext app, string platformSku)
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

        private static PlayerInventory Inventory(StoreJobContext app)
        {
            return app.Get<PlayerInventoryHolder>().GetLocalPlayerInventory();
        }

        [Fact]
        public void OpeningTheStoreLoadsItsOffersWithCatalogAndPlatformPrices()
        {
            using (var app = StoreJobContext.Create())
            {
                var badges = app.Get<IStoreButtonViewBadgeCountAggregator>();
                StoreOffers offers = null;
                app.Get<OnOffersLoadedSignal>().AddListener(loaded => offers = loaded);

                app.Get<RequestStoreContentSignal>().Dispatch();

                Assert.True(app.RunUntil(() => offers != null));
                var packs = offers.GetOffersByPlacement(StoreOffers.PACKS_PLACEMENT).Cast<SingleSkuStoreOfferData>().ToList();
                Assert.Equal(new[] { "100", "100", "100", "4.99 USD" }, packs.Select(o => o.Price));
                Assert.Equal("com.bravonor.heroes.gold_pack_x3", ((PackStoreComboOfferData)packs[1]).Sku2Id);
                Assert.Equal(new[] { "1.99 USD", "9.99 USD", "19.99 USD" },
                    offers.GetOffersByPlacement(StoreOffers.GEMS_PLACEMENT).Cast<SingleSkuStoreOfferData>().Select(o => o.Price));
                Assert.Equal(1, badges.GetTotalCount(StoreButtonViewBadgeCountCategory.NewOffers));
            }
        }

        [Fact]
        public void BuyingAPackWithGemsIsFulfilledByTheServerAndTheSyncBringsThePackHome()
        {
            using (var app = StoreJobContext.Create())
            {
                lock (app.Server.Player)
                {
                    app.Server.Player.Inventory["gemsEarned"] = 150;
                }
                Inventory(app).GemsEarned = 150;

                var (result, message, done) = Buy(app, GOLD_PACK);

                Assert.True(done);
                Assert.Equal(PurchaseRequestResult.Success, result);
                Assert.Null(message);
                Assert.Equal(50, Inventory(app).GetTotalGems());
                UnopenedBoosterPack pack = Assert.Single(Inventory(app).UnopenedBoosterPacks);
                Assert.Equal(("Gold", 5), (pack.PackTypeId, pack.Contents.Count));
                Assert.Equal(1, app.Get<PurchaseInfoProvider>().PurchaseCountForProduct("gold_pack"));
                Assert.NotEqual("PurchaseOverlay", app.TopScreen());
            }
        }

        [Fact]
        public void RealMoneyPurchaseIsAnsweredUnpaidGrantsNothingAndTellsThePlayer()
        {
            using (var app = StoreJobContext.Create())
            {
                var (result, message, done) = Buy(app, GEMS_100);

                Assert.True(done);
                Assert.Equal(PurchaseRequestResult.PlatformPurchaseErrorNotCharged, result);
                Assert.Equal("PURCHASE_ERROR_NOT_CHARGED", message);
                Assert.Equal(0, Inventory(app).GetTotalGems());
                Assert.Empty(app.Server.Player.RefusedReceipts);
                Assert.Empty(app.Get<UnfulfilledPurchaseTracker>().GetUnfulfilledPurchaseReceipts());
            }
        }

        [Fact]
        public void APaidPurchaseTheServerRefusesIsSettledWithoutGrantingAnything()
        {
            using (var app = StoreJobContext.Create())
            {
                NimbleBridge_MTX.SetNextPurchasePaidByTest(GEMS_100);

                var (result, message, done) = Buy(app, GEMS_100);

                Assert.Equal(PurchaseRequestResult.FulfillRvsFailure, result);
                Assert.Equal("PURCHASE_ERROR", message);
                Assert.Equal(GEMS_100, (string)Assert.Single(app.Server.Player.RefusedReceipts)["PlatformSku"]);
                Assert.Empty(app.Get<UnfulfilledPurchaseTracker>().GetUnfulfilledPurchaseReceipts());
                Assert.Empty(NimbleBridge_MTX.GetComponent().GetRecoveredTransactions());
                Assert.Equal(0, Inventory(app).GetTotalGems());
            }
        }

        [Fact]
        public void UnfulfilledPurchasesRecoveredFromNimbleAreSentForFulfilment()
        {
            using (var app = StoreJobContext.Create())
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
            using (var app = StoreJobContext.Create())
            {
                lock (app.Server.Player)
                {
                    app.Server.Player.PurchaseHistory["ProductPurchaseCounts"] = new JObject { ["gems_550"] = 2 };
                    app.Server.Player.PurchaseHistory["LifetimeCashSpend"] = 1998;
                }
                var request = new Request();

                app.Get<SyncPurchaseHistorySignal>().Dispatch(request);

                Assert.True(app.RunUntil(() => request.Success.HasValue));
                Assert.True(request.Success);
                var history = app.Get<PurchaseInfoProvider>();
                Assert.Equal((2, 1998L), (history.GetTotalPurchasesCount(), history.GetTotalCashSpendInCents()));
            }
        }

        [Fact]
        public void OpeningPacksShowsEachPackThenClearsThemHereAndOnTheServer()
        {
            var gameOverFlow = new GameOverFlow();
            using (var app = StoreJobContext.Create(gameOverFlow))
            {
                var pack = new UnopenedBoosterPack { PackTypeId = "Gold" };
                pack.Contents.Add(new BoosterPackContents { Id = "3" });
                Inventory(app).UnopenedBoosterPacks.Add(pack);
                lock (app.Server.Player)
                {
                    ((JArray)app.Server.Player.Inventory["unopenedPacks"]).Add(JObject.FromObject(pack));
                }

                app.Get<InitializePackOpeningSceneFromPlayerInventorySignal>().Dispatch();

                PackOpeningOverlayView view = null;
                Assert.True(app.RunUntil(() => (view = Object.FindObjectOfType<PackOpeningOverlayView>()) != null && view.PacksLeftText.text == "1"));
                view.OpenButton.onClick.Invoke();
                Assert.Equal(("SolarFlareBloom", "0"), (view.Panel.GetComponent<TMPro.TextMeshProUGUI>().text, view.PacksLeftText.text));
                view.DoneButton.onClick.Invoke();
                Assert.True(app.RunUntil(() => ((JArray)app.Server.Player.Inventory["unopenedPacks"]).Count == 0));
                Assert.False(app.Get<UnopenedPacksService>().HasPacksToOpen());
                Assert.Equal(1, gameOverFlow.PackOpeningsFinished);
                Assert.NotEqual(ShowPackOpeningScreenCommand.SCREEN_NAME, app.TopScreen());
            }
        }

        [Fact]
        public void TheStoreTutorialsShowForANewPlayerWhoCanBuyTheTutorialPackUntilSeen()
        {
            using (var app = StoreJobContext.Create())
            {
                var model = app.Get<StoreTutorialModel>();
                StoreOffers offers = null;
                app.Get<OnOffersLoadedSignal>().AddListener(loaded => offers = loaded);
                app.Get<RequestStoreContentSignal>().Dispatch();
                Assert.True(app.RunUntil(() => offers != null));
                Assert.False(model.ShouldShowStoreTutorial());

                Inventory(app).GemsEarned = 100;
                Assert.Equal("gold_pack", model.GetTutorialSku().Id);
                Assert.True(model.ShouldShowLandingScreenStoreTutorial());
                app.Get<LandingScreenStoreTutorialSeenSignal>().Dispatch();
                Assert.False(model.ShouldShowLandingScreenStoreTutorial());
                Assert.True(model.ShouldShowStoreTutorial());
                app.Get<StoreTutorialSeenSignal>().Dispatch();
                Assert.False(model.ShouldShowStoreTutorial());
            }
        }

        [Fact]
        public void TheHeroRewardChoiceOffersUnownedHeroesAndGrantsThePickedOne()
        {
            var gameOverFlow = new GameOverFlow();
            using (var app = StoreJobContext.Create(gameOverFlow))
            {
                HeroRewardChoiceConfig choice = app.Get<HeroRewardChoiceConfigBuilder>().Build(HeroRewardChoice.Plants1);
                Assert.Equal(new[] { "GreenShadow" }, choice.HeroIds);

                app.Get<HeroRewardChoiceUnlockedSignal>().Dispatch(choice, "LandingScreen");

                HeroRewardChoiceView view = null;
                Assert.True(app.RunUntil(() => (view = Object.FindObjectOfType<HeroRewardChoiceView>()) != null && view.FirstHeroName.text == "GreenShadow"));
                Assert.False(view.SecondHeroButton.gameObject.activeSelf);
                view.FirstHeroButton.onClick.Invoke();
                Assert.Contains("GreenShadow", Inventory(app).Heroes.Keys);
                Assert.Equal(1, gameOverFlow.HeroRewardsShown);
                Assert.Equal(new[] { "TheSmash" }, app.Get<HeroRewardChoiceConfigBuilder>().Build(HeroRewardChoice.Zombies1).HeroIds);
            }
        }

        [Fact]
        public void SilverPacksAreBoughtHereWhileTheSilverLastsThenRefused()
        {
            using (var app = StoreJobContext.Create())
            {
                lock (app.Server.Player)
                {
                    app.Server.Player.Inventory["silverAcquired"] = 150;
                }
                Inventory(app).SilverAcquired = 150;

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
        public void AGemPackTheLocalGemsCannotPayOpensTheOutOfCurrencyGemStore()
        {
            using (var app = StoreJobContext.Create())
            {
                ValidationAndParsing.Sku attempted = null;
                app.Get<ShowGemStoreSignal>().AddListener((sku, action) => attempted = sku);

                app.Get<HandlePurchaseOrPopGemStoreSignal>().Dispatch(GOLD_PACK, () => { });

                Assert.Equal("gold_pack", attempted.Id);
                Assert.Equal("OutOfCurrencyStore", app.TopScreen());
                Assert.Empty(app.Server.Player.RefusedReceipts);
            }
        }
    }
}
