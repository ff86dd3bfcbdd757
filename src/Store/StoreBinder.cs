/*
 * Registers the store's injection bindings, view-to-mediator pairs and signal-to-command mappings
 * through the three MvcsContextBinder overrides. Most injections are singletons marked
 * CrossContext, so other contexts share one instance. A few are named, which lets several
 * implementations of one interface coexist, with the injection site choosing one by name. Several
 * command bindings run InSequence, so overlays and spinners are shown and hidden around purchase
 * handling in a fixed order.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Currency;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Purchasing;
using BravoNor.PackOpening;
using BravoNor.Draper;
using BravoNor.HeroReward;
using strange.extensions.injector.api;
using BravoNor.NetworkRequest;
using strange.extensions.mediation.api;
using strange.extensions.command.api;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.UI;
using BravoNor.Nimble.Mtx;
using BravoNor.CopernicusEvents;
using ValidationAndParsing;

namespace BravoNor.Store
{
    public class StoreBinder : MvcsContextBinder
    {
        /// <summary>
        /// Used as injection names below: Real and Cheat each get their own
        /// PurchaseRequestHandlerService, SkuValidationService and PlatformPurchaseService, while
        /// Server and FakeRealLocally have no bindings in this binder.
        /// </summary>
        public enum PurchaseFlow
        {
            Real,
            Server,
            FakeRealLocally,
            Cheat
        }

        /// <summary>
        /// Each call builds a new binder; nothing is cached.
        /// </summary>
        public static StoreBinder GetInstance()
        {
            return new StoreBinder();
        }

        /// <summary>
        /// Bindings marked CrossContext go to the cross-context binder, so any context sharing it
        /// resolves the same singleton instead of creating its own.
        /// </summary>
        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            // There are three PlatformStoreService bindings: two named ones (cheat and Nimble) and
            // an unnamed CheatablePlatformStoreService, which is what an injection that asks for
            // no name receives.
            injectionBinder.Bind<PlatformStoreService>().To<CheatPlatformStoreService>()
                .ToName(PlatformStoreServiceNamedInjection.CheatPlatformStoreService).ToSingleton().CrossContext();
            injectionBinder.Bind<PlatformStoreService>().To<NimblePlatformStoreService>()
                .ToName(PlatformStoreServiceNamedInjection.NimblePlatformStoreService).ToSingleton().CrossContext();
            injectionBinder.Bind<PlatformStoreService>().To<CheatablePlatformStoreService>().ToSingleton()
                .CrossContext();
            injectionBinder.Bind<PackDataConverter>().ToSingleton().CrossContext();
            injectionBinder.Bind<OneClickPurchaseFlowStartedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PurchaseRequestCompletedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RequestStoreContentSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<OnOffersLoadedSignal>().To<OnOffersLoadedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<OnOffersNotAvailableSignal>().To<OnOffersNotAvailableSignal>().ToSingleton()
                .CrossContext();
            injectionBinder.Bind<UnfulfilledReceiptRegisteredSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UnfulfilledPurchaseTrackingChangedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<StoreButtonViewBadgeCountChangedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClearAllUnopenedPacksOnServerSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<InitializePackOpeningSceneFromPlayerInventorySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PackOpeningFinishedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PackOpenedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<FocusOnSilverPackSkuSignal>().ToSingleton().CrossContext();

            // Two AsyncStringGetter implementations are bound under different names, so a consumer
            // can ask for the persistent-store source and the featured-tab source separately.
            injectionBinder.Bind<AsyncStringGetter>().ToName(JsonTargetedOffersServiceNamedInjection.PersistentStoreDatasource)
                .To<PersistentStoreDraperPlacementAsyncStringGetter>().ToSingleton().CrossContext();
            injectionBinder.Bind<AsyncStringGetter>()
                .ToName(JsonTargetedOffersServiceNamedInjection.FeaturedOffersDatasource)
                .To<FeaturedStoreTabDraperPlacementAsyncStringGetter>().ToSingleton().CrossContext();
            injectionBinder.Bind<TargetedOffersService>().To<JsonTargetedOffersService>().ToSingleton()
                .CrossContext();
            injectionBinder.Bind<OfferParser>().To<OfferParser>().ToSingleton().CrossContext();
            injectionBinder.Bind<StoreOffersService>().To<UnityStoreOffersService>().ToSingleton().CrossContext();
            injectionBinder.Bind<NimbleCatalogProvider>().To<NimbleCatalogProviderImpl>().ToSingleton()
                .CrossContext();
            injectionBinder.Bind<UnfulfilledPurchaseTracker>().To<UnfulfilledPurchaseTrackerImpl>().ToSingleton()
                .CrossContext();
            injectionBinder.Bind<INewStoreOffersTracker>().To<NewStoreOffersTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<PurchasingPlatformProvider>().To<UnityPurchasingPlatformProvider>().ToSingleton()
                .CrossContext();
            injectionBinder.Bind<CheatPurchaseFlowContext>().To<CheatPurchaseFlowContextImpl>().ToSingleton()
                .CrossContext();
            // The cheat purchase pipeline is bound under PurchaseFlow.Cheat, which keeps it apart
            // from the Real set of the same three interfaces.
            injectionBinder.Bind<PurchaseRequestHandlerService>()
                .ToName(PurchaseFlow.Cheat).To<CheatPurchaseFlowPurchaseRequestHandlerService>().ToSingleton()
                .CrossContext();
            injectionBinder.Bind<SkuValidationService>().ToName(PurchaseFlow.Cheat)
                .To<CheatPurchaseFlowSkuValidationService>().ToSingleton().CrossContext();
            injectionBinder.Bind<PlatformPurchaseService>().ToName(PurchaseFlow.Cheat)
                .To<CheatPurchaseFlowPlatformPurchaseService>().ToSingleton().CrossContext();
            // Unlike most bindings here, this factory is neither a singleton nor CrossContext, so
            // each injection within this context gets a new instance.
            injectionBinder.Bind<HeroesNimbleMtxFactory>().To<HeroesNimbleMtxFactoryImpl>();
            injectionBinder.Bind<NimbleRecoveredTransactionHandler>().ToSingleton().CrossContext();
            // The real purchase pipeline is keyed by PurchaseFlow.Real. Its SKU validation is
            // bound to LocalAlwaysSucceedsSkuValidationService, and platform purchases go through
            // the Nimble service.
            injectionBinder.Bind<PurchaseRequestHandlerService>()
                .ToName(PurchaseFlow.Real).To<RealPurchaseFlowRequestHandlerService>().ToSingleton().CrossContext();
            injectionBinder.Bind<SkuValidationService>().ToName(PurchaseFlow.Real)
                .To<LocalAlwaysSucceedsSkuValidationService>().ToSingleton().CrossContext();
            injectionBinder.Bind<PlatformPurchaseService>().ToName(PurchaseFlow.Real)
                .To<NimblePlatformPurchaseService>().ToSingleton().CrossContext();
            // The chained Bind calls map both the cash and the gems fulfillment interfaces onto
            // one shared ServerPurchaseFulfillmentService singleton. Silver is fulfilled by a
            // client-side service, and the composite PurchaseFulfillmentService is bound
            // separately.
            injectionBinder.Bind<PurchaseWithCashFulfillmentService>().Bind<PurchaseWithGemsFulfillmentService>()
                .To<ServerPurchaseFulfillmentService>().ToSingleton().CrossContext();
            injectionBinder.Bind<PurchaseWithSilverFulfillmentService>()
                .To<ClientPurchaseWithSilverFulfillmentService>().ToSingleton().CrossContext();
            injectionBinder.Bind<PurchaseFulfillmentService>().To<CompositePurchaseFulfillmentService>()
                .ToSingleton().CrossContext();
            // The same chaining lets PurchaseInfoProvider and PurchaseHistoryProvider resolve to
            // one PurchaseHistoryProvider singleton.
            injectionBinder.Bind<PurchaseInfoProvider>().Bind<PurchaseHistoryProvider>()
                .To<PurchaseHistoryProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<PurchaseHistorySummaryPersister>().To<PurchaseHistorySummaryPersister>().ToSingleton()
                .CrossContext();
            injectionBinder.Bind<StoreOffersHolder>().ToSingleton().CrossContext();
            injectionBinder.Bind<StoreTutorialModel>().ToSingleton().CrossContext();
            // The screens and the out-of-currency offers builder have no ToSingleton, so every
            // injection creates a new instance.
            injectionBinder.Bind<StoreLoadableScreen>()
                .To<StoreLoadableScreen>().CrossContext();
            injectionBinder.Bind<OutOfCurrencyStoreLoadableScreen>()
                .To<OutOfCurrencyStoreLoadableScreen>().CrossContext();
            injectionBinder.Bind<OutOfCurrencyStoreOffersBuilder>().To<OutOfCurrencyStoreOffersBuilder>()
                .CrossContext();
            injectionBinder.Bind<ChangeStoreScrollabilitySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UnopenedPacksService>().ToSingleton().CrossContext();
            injectionBinder.Bind<BackgroundInventorySyncer>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalDataLocalCurrencyUpdater>().ToSingleton().CrossContext();
            injectionBinder.Bind<PersistentStoreModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowStoreTabSignal>().ToSingleton().CrossContext();
            // This manager is a singleton but not CrossContext, so only this context can resolve
            // it.
            injectionBinder.Bind<StoreTutorialScreenManager>().ToSingleton();
            injectionBinder.Bind<ShowPackOpeningScreenSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<IStoreButtonViewBadgeCountAggregator>().To<StoreButtonViewBadgeCountAggregator>().ToSingleton()
                .CrossContext();
            injectionBinder.Bind<CatalogService>().To<JsonCatalogService>().ToSingleton().CrossContext();
            injectionBinder.Bind<CatalogHolder>().ToSingleton().CrossContext();
            // Named string values give the JSON catalog service its resource paths for the catalog
            // and for the platform default prefixes.
            injectionBinder.Bind<string>().ToValue("DataAssets/Catalog").ToName(JsonCatalogServiceNamedInjection.Catalog).CrossContext();
            injectionBinder.Bind<string>().ToValue("DataAssets/PlatformDefaultPrefixes")
                .ToName(JsonCatalogServiceNamedInjection.PlatformDefaultPrefixes).CrossContext();
            injectionBinder.Bind<HeroRewardChoiceConfigBuilder>().To<HeroRewardChoiceConfigBuilderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<LandingScreenStoreTutorialStartSignal>().ToSingleton().CrossContext();
        }

        /// <summary>
        /// Each view type is paired with its mediator; when such a view registers with the context,
        /// the mediator is created and its OnRegister is called.
        /// </summary>
        public override void BindMediators(IMediationBinder mediationBinder)
        {
            mediationBinder.Bind<PersistentStoreView>().To<PersistentStoreViewMediator>();
            mediationBinder.Bind<OutOfCurrencyStoreView>().To<OutOfCurrencyStoreViewMediator>();
            mediationBinder.Bind<CheatPurchaseFlowSelectorView>().To<CheatPurchaseFlowSelectorViewMediator>();
            mediationBinder.Bind<StoreTutorialView>().To<StoreTutorialViewMediator>();
            mediationBinder.Bind<PackOpeningOverlayView>().To<PackOpeningOverlayViewMediator>();
            mediationBinder.Bind<PackOpeningPanelView>().To<PackOpeningPanelViewMediator>();
            mediationBinder.Bind<PurchaseableSilverPackCounterView>().To<PurchaseableSilverPackCounterMediator>();
            mediationBinder.Bind<StoreButtonView>().To<StoreButtonViewMediator>();
            mediationBinder.Bind<LandingScreenStoreTutorialView>().To<LandingScreenStoreTutorialViewMediator>();
            mediationBinder.Bind<HeroRewardChoiceView>().To<HeroRewardChoiceViewMediator>();
        }

        /// <summary>
        /// Without InSequence, several commands bound to one signal are not chained, so a command
        /// that retains itself for async work does not hold back the next one.
        /// </summary>
        public override void BindCommands(ICommandBinder commandBinder)
        {
            // A single content request runs GetCatalogCommand and then RequestStoreContentCommand.
            commandBinder.Bind<RequestStoreContentSignal>().To<GetCatalogCommand>().To<RequestStoreContentCommand>();
            commandBinder.Bind<StoreTutorialSeenSignal>().To<MarkStoreTutorialSeenCommand>();
            commandBinder.Bind<LandingScreenStoreTutorialSeenSignal>().To<MarkLandingScreenStoreTutorialSeenCommand>();
            // PurchaseMadeSignal and, further down, ForceStoreCacheInvalidationSignal both run the
            // same StoreOfferCacheInvalidator command.
            commandBinder.Bind<PurchaseMadeSignal>().To<StoreOfferCacheInvalidator>();
            commandBinder.Bind<PurchaseHistoryResultsReceivedSignal>()
                .To<PersistPurchaseHistorySummaryCommand>();
            commandBinder.Bind<SyncPurchaseHistorySignal>().To<SyncPurchaseHistorySummaryCommand>();
            commandBinder.Bind<ForceStoreCacheInvalidationSignal>().To<StoreOfferCacheInvalidator>();
            commandBinder.Bind<StartOneClickPurchaseSignal>().To<StartOneClickPurchaseCommand>();
            commandBinder.Bind<OneClickPurchaseFlowStartedSignal>()
                .To<NotifyGameOverFlowCoordinatorOneClickPurchaseFlowStartedCommand>();
            commandBinder.Bind<OneClickPurchaseFlowFinishedSignal>()
                .To<NotifyGameOverFlowCoordinatorOneClickPurchaseFlowFinishedCommand>();
            commandBinder.Bind<PackOpeningFinishedSignal>().To<PackOpeningFinishedCommand>();
            commandBinder.Bind<InitializePackOpeningSceneFromPlayerInventorySignal>()
                .To<InitializePackOpeningSceneFromPlayerInventoryCommand>();
            commandBinder.Bind<ShowCheatPurchaseFlowSelectorSignal>().To<ShowCheatPurchaseFlowSelectorCommand>();
            // Starting a purchase is split across TryPurchase, InitiatePurchase and
            // InitiateCheatPurchase, each with its own command, so the cheat path can be entered
            // on its own signal.
            commandBinder.Bind<TryPurchaseSignal>().To<TryPurchaseCommand>();
            commandBinder.Bind<InitiatePurchaseSignal>().To<InitiatePurchaseCommand>();
            commandBinder.Bind<InitiateCheatPurchaseSignal>().To<InitiateCheatPurchaseCommand>();
            commandBinder.Bind<MarkAllUnopenedPacksAsOpenedSignal>().To<MarkAllUnopenedPacksAsOpenedCommand>();
            commandBinder.Bind<ClearAllUnopenedPacksOnServerSignal>().To<ClearAllUnopenedPacksOnServerCommand>();
            commandBinder.Bind<PackOpenedSignal>().To<PackOpenedMetricsCommand>();
            commandBinder.Bind<ShowStoreSignal>().To<ShowStoreCommand>();
            commandBinder.Bind<ShowStoreAtSilverPackSkuSignal>().To<ShowStoreAtSilverPackSkuCommand>();
            // InSequence makes each command wait for the previous one to finish. The purchase
            // overlay is shown before the purchase is handled. The spinner, the overlay and the
            // gem store are then hidden, and FireActionFromSignalCommand runs last.
            commandBinder.Bind<HandlePurchaseOrPopGemStoreSignal>().To<ShowPurchaseOverlayCommand>()
                .To<HandlePurchaseOrPopGemStoreCommand>().To<HideNetworkRequestSpinnerCommand>()
                .To<HidePurchaseOverlayCommand>().To<HideGemStoreCommand>()
                .To<FireActionFromSignalCommand>().InSequence();
            // Fulfilling all unfulfilled purchases uses the same overlay bracketing and also ends
            // with FireActionFromSignalCommand.
            commandBinder.Bind<HandleFulfillAllUnfulfilledPurchasesSignal>().To<ShowPurchaseOverlayCommand>()
                .To<HandleFulfillAllUnfulfilledPurchasesCommand>().To<HidePurchaseOverlayCommand>()
                .To<FireActionFromSignalCommand>().InSequence();
            commandBinder.Bind<CheatApproveNextDeferredPurchaseSignal>().To<CheatApproveNextDeferredPurchaseCommand>();
            commandBinder.Bind<CheatDenyNextDeferredPurchaseSignal>().To<CheatDenyNextDeferredPurchaseCommand>();
            commandBinder.Bind<HandlePurchaseFulfillmentSignal>().To<HandlePurchaseFulfillmentCommand>();
            commandBinder.Bind<HandlePurchaseRequestSignal>().To<HandlePurchaseRequestCommand>();
            // The purchase overlay is hidden only after SyncAfterPurchaseCommand has completed.
            commandBinder.Bind<SyncAfterPurchaseSignal>().To<SyncAfterPurchaseCommand>()
                .To<HidePurchaseOverlayCommand>().InSequence();
            commandBinder.Bind<ShowGemStoreSignal>().To<ShowGemStoreCommand>();
            // The spinner and the purchase overlay are both hidden before the pack opening screen
            // is shown.
            commandBinder.Bind<ShowPackOpeningScreenSignal>().To<HideNetworkRequestSpinnerCommand>()
                .To<HidePurchaseOverlayCommand>().To<ShowPackOpeningScreenCommand>().InSequence();
            commandBinder.Bind<HeroRewardChoiceUnlockedSignal>().To<ShowHeroRewardChoiceScreenCommand>();
            // A fulfilled purchase is first removed from the unfulfilled tracker and only
            // afterwards finalized through Nimble.
            commandBinder.Bind<FinalizeFulfilledPurchaseSignal>()
                .To<RemoveFulfilledPurchaseFromUnfulfilledPurchaseTrackerCommand>()
                .To<NimbleFinalizeFulfilledPurchaseCommand>().InSequence();
        }
    }
}
