/*
 * Builds the application's root context for the strange injection framework and starts it.
 * mapBindings adds the base bindings, the bindings only the root makes, every feature binder's
 * bindings, then the telemetry, progression and game-over, command and start-sequence bindings;
 * nearly all injection bindings are CrossContext, so contexts created later resolve the same
 * instances. postBindings then creates logging helpers and attaches the bootstrap screens under
 * the root object. StartAppSignal, handed to the base context as the start signal, runs a one-time
 * sequence of commands that loads data and starts services in order and ends by hiding the init
 * screen.
 */
using Assets.Scripts.SplashScreen;
using BravoNor.ProgressionScreen;
using BravoNor.Matchmaking;
using BravoNor.GameOver;
using BravoNor;
using BravoNor.Audio;
using BravoNor.Common;
using BravoNor.ContentDelivery;
using BravoNor.CopernicusEvents;
using BravoNor.Crafting;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.GameCenter;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.PushNotifications;
using BravoNor.Quests;
using BravoNor.Store;
using BravoNor.Utilities;
using BravoNor.CardInspection;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Decks;
using BravoNor.HeroSelect;
using BravoNor.LocalDataStore;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using BravoNor.Screens.Common;
using BravoNor.UI;
using BravoNor.HeroReward;
using BravoNor.AgeGate;
using BravoNor.PVP;
using BravoNor.Cheats;
using BravoNor.Social;
using BravoNor.Common.Localization;
using BravoNor.Core.Data;
using BravoNor.LandingScreen;
using BravoNor.SplashScreen;
using BravoNor.AutomationServer;
using BravoNor.Draper;
using BravoNor.Progression;
using BravoNor.Swrve;
using BravoNor.Common.Progression;
using LanroNix.DraperClient;
using Lanronix.Copernicus;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Application
{
    /// <summary>
    /// The application's root context: applies every binder, binds what only the root context
    /// binds, and runs the start-up sequence from its start signal to the landing screen.
    /// </summary>
    public class AppContext : BaseContext
    {
        public static class AppRootBindingNames
        {
            public const string ResourceLoader = "AppRootResourceLoader";
        }

        /// <summary>
        /// The view is the MonoBehaviour on the root object; contextView, used below through
        /// AddComponent and transform, is the root GameObject on which components are added and
        /// under which screens are parented.
        /// </summary>
        public AppContext(MonoBehaviour view) : base(view, true)
        {
        }

        protected override Signal GetStartSignal()
        {
            // Resolved from the injection binder, where binding StartAppSignal to commands in
            // BindStartSequence registers it, so this works only once mapBindings has run.
            return injectionBinder.GetInstance<StartAppSignal>();
        }

        protected override void mapBindings()
        {
            // Base bindings come first; the root-only injections follow before any feature binder,
            // and the four private binding methods run after all binders, with the start sequence
            // bound last.
            base.mapBindings();
            BindRootInjections();
            // Feature binders are reached through GetInstance and each adds its bindings to this
            // context; InGameQuestBinder alone is created new for this call.
            ApplicationBinder.GetInstance().Bind(this);
            ContentDeliveryBinder.GetInstance().Bind(this);
            AudioBinder.GetInstance().Bind(this);
            CrazyDaveBinder.GetInstance().Bind(this);
            IdentityBinder.GetInstance().Bind(this);
            InventoryBinder.GetInstance().Bind(this);
            StoreBinder.GetInstance().Bind(this);
            SocialBinder.GetInstance().Bind(this);
            QuestsBinder.GetInstance().Bind(this);
            CraftingBinder.GetInstance().Bind(this);
            NotificationsBinder.GetInstance().Bind(this);
            new InGameQuestBinder().Bind(this);
            BravoNor.SettingsScreen.SettingsScreenBinder.GetInstance().Bind(this);
            // DebugBinder is given DefineReader.GetInstance(), which BindRootCommands also asks
            // whether cheats are enabled.
            DebugBinder.GetInstance(DefineReader.GetInstance()).Bind(this);
            // These two static helpers write straight into this context's mediation and injection
            // binders instead of receiving the context.
            CommonMediationBindings.AddCommonBindings(mediationBinder);
            CommonContextViewInjectableBindings.AddBindings(injectionBinder);
            BindTelemetryAndAds();
            BindProgressionAndGameOver();
            BindRootCommands();
            BindStartSequence();
        }

        /// <summary>
        /// Runs after mapBindings, when every binding exists: the base class goes first, then the
        /// logging objects are created and the bootstrap screens attached.
        /// </summary>
        protected override void postBindings()
        {
            base.postBindings();
            // Resolved only for its side effect: the instance is not kept here, so whatever it
            // does happens when it is created and injected.
            injectionBinder.GetInstance<LogLevelChanger>();
            // Links the two logging objects so the history is a listener of the server; both are
            // resolved from bindings already made.
            injectionBinder.GetInstance<ChannelLoggerServer>().AddListener(injectionBinder.GetInstance<ChannelLoggerHistory>());
            // The first scene's screens under the root join this context at once (its view does not hold it yet):
            // the init screen, and the fatal error screen that waits hidden until a fatal error shows it.
            foreach (string screen in new[] { "Bootstrap/InitScreen", "Bootstrap/FatalErrorScreen" })
            {
                // Each prefab is loaded from Resources by path, instantiated as a child of the
                // root object, and its strange View passed to AddView; the init screen is added
                // before the fatal error screen.
                AddView(Object.Instantiate(Resources.Load<GameObject>(screen), contextView.transform).GetComponent<strange.extensions.mediation.impl.View>());
            }
            // GetComponentInChildren without includeInactive finds only active objects, so this
            // must run while the fatal error screen is still active, after AddView has registered
            // it; a later lookup of this kind would no longer find it.
            contextView.GetComponentInChildren<FatalErrorView>().gameObject.SetActive(false);
        }

        /// <summary>
        /// Every binding here is CrossContext. ToSingleton gives one shared instance; the
        /// loadable-screen and text-loader bindings without it produce a new instance for each
        /// injection, and ToValue bindings hand out an object made right here.
        /// </summary>
        private void BindRootInjections()
        {
            injectionBinder.Bind<MatchType>().ToSingleton().CrossContext();
            injectionBinder.Bind<AutomationServerData>().ToSingleton().CrossContext();
            // The automation recorder and controller are bound in every build; only the command
            // behind PlayAutomatedGameSignal depends on the cheats flag.
            injectionBinder.Bind<AutomationTimeRecorder>().To<AutomationTimeRecorderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<AutomationServerControllerInterface>().To<AutomationServerController>().ToSingleton().CrossContext();
            // AddComponent runs during binding, so these components live on the root object from
            // mapBindings on and every injection gets that same component.
            injectionBinder.Bind<AsyncScheduler>().ToValue(contextView.AddComponent<AsyncSchedulerComponent>()).CrossContext();
            injectionBinder.Bind<InputNotifier>().ToValue(contextView.AddComponent<InputNotifier>()).CrossContext();
            injectionBinder.Bind<ResourceInstantiator>().To<UnityResourceInstantiator>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameObjectInstantiator>().To<SimpleUnityGameObjectInstantiator>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScreenLoader>().To<HeroesScreenLoader>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScreenTransitionFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScreenTransitionQueue>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScreenTransitionViewFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<PrefabListLoadableScreen>().To<PrefabListLoadableScreen>().CrossContext();
            injectionBinder.Bind<NarrativeLoadableScreen>().To<NarrativeLoadableScreen>().CrossContext();
            // Signals bound ToSingleton share one instance between the code that dispatches them
            // and the code that listens, which lets a dispatch from one context reach listeners in
            // another.
            injectionBinder.Bind<AddScreenToLayerSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SetFadeStateSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScreenLoadedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ApplyTopHudConfigSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<OverrideTopHudConfigSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RemoveOverrideTopHudConfigSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowGenericMessageBoxSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowGenericYesNoMessageBoxSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowGenericErrorMessageBoxSignal>().ToSingleton().CrossContext();
            // SoundManager's own shared instance is bound as a value, so the injector never
            // constructs a sound manager itself.
            injectionBinder.Bind<SoundManagerInterface>().ToValue(SoundManager.GetInstance()).CrossContext();
            injectionBinder.Bind<FeatureTogglesInterface>().To<FeatureToggles>().ToSingleton().CrossContext();
            injectionBinder.Bind<FeatureTogglesLoadedSignal>().ToSingleton().CrossContext();
            // JsonLocalDataProvider is the one LocalDataProvider for all contexts;
            // AgeValidationService.IsAgeCompliant, for example, reads its stored flag through it.
            injectionBinder.Bind<LocalDataProvider>().To<JsonLocalDataProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<TextFileLoader>().To<FileSystemTextFileLoader>().CrossContext();
            injectionBinder.Bind<NimbleNetwork>().To<NimbleNetworkWrapper>().ToSingleton().CrossContext();
            injectionBinder.Bind<IReachabilityDetector>().To<NimbleReachabilityDetector>().ToSingleton().CrossContext();
            injectionBinder.Bind<ILastWwwRequestTracker>().To<LastWwwRequestTracker>().ToSingleton().CrossContext();
            // The server environment, the HTTP and web-request factories and the request processor
            // are each one shared object for every context.
            injectionBinder.Bind<ServerEnvironment>().ToSingleton().CrossContext();
            injectionBinder.Bind<HttpFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<WebRequestFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<WebRequestProcessor>().ToSingleton().CrossContext();
            injectionBinder.Bind<CopernicusClient>().To<HeroesCopernicusClient>().ToSingleton().CrossContext();
            // Card data and hero data come from CardDataMapper and JsonHeroDataService, each one
            // shared instance.
            injectionBinder.Bind<CardDataProvider>().To<CardDataMapper>().ToSingleton().CrossContext();
            injectionBinder.Bind<HeroDataService>().To<JsonHeroDataService>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameConfig>().ToSingleton().CrossContext();
            injectionBinder.Bind<PackDataModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<AchievementManager>().ToSingleton().CrossContext();
            injectionBinder.Bind<DeckProcessorDecider>().ToSingleton().CrossContext();
            injectionBinder.Bind<SelectHeroForNewDeckLoadableScreen>().To<SelectHeroForNewDeckLoadableScreen>().CrossContext();
            injectionBinder.Bind<IHeroesSwrveComponent>().To<HeroesSwrveComponent>().ToSingleton().CrossContext();
            injectionBinder.Bind<IHeroesSwrveClient>().To<HeroesSwrveClient>().ToSingleton().CrossContext();
            // CreateSoundEventGenerator is called while binding, so its component is added to the
            // root object at this point.
            injectionBinder.Bind<AutoGUISoundEventGenerator>().ToValue(CreateSoundEventGenerator()).CrossContext();
            // Deck selection providers, persisters and widget helpers are shared singletons
            // available to every context.
            injectionBinder.Bind<SelectedDeckProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<SelectedDeckPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpSelectionPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<DeckWidgetConfigurator>().ToSingleton().CrossContext();
            injectionBinder.Bind<DeckWidgetFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpDataService>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpDataPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<ProgressionUtility>().To<ProgressionUtilityImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<HideGenericErrorMessageSignal>().ToSingleton().CrossContext();
            // HideInitScreenSignal is a shared singleton; the start sequence ends with
            // HideInitScreenCommand.
            injectionBinder.Bind<HideInitScreenSignal>().ToSingleton().CrossContext();
        }

        /// <summary>
        /// The generator is configured fully before it is bound, so every injection sees these
        /// format strings.
        /// </summary>
        private AutoGUISoundEventGenerator CreateSoundEventGenerator()
        {
            // Added to the root object, so the generator stays alive as long as the root does.
            AutoGUISoundEventGenerator generator = contextView.AddComponent<AutoGUISoundEventGenerator>();
            // Each format string puts one {0} slot between a UI_ prefix and a pointer or drag
            // event suffix.
            generator.PointerDownFormatString = "UI_{0}_PointerDown";
            generator.PointerUpFormatString = "UI_{0}_PointerUp";
            generator.PointerClickFormatString = "UI_{0}_Click";
            generator.ScrollerBeginDragFormatString = "UI_{0}_BeginDrag";
            generator.ScrollerEndDragFormatString = "UI_{0}_EndDrag";
            return generator;
        }

        /// <summary>
        /// Signal-to-command bindings run their commands when the signal is dispatched; mediation
        /// bindings pair each view type with the mediator created for it when such a view
        /// registers.
        /// </summary>
        private void BindRootCommands()
        {
            commandBinder.Bind<UpdateSwrveCampaignsSignal>().To<UpdateSwrveCampaignsCommand>();
            // The init and fatal error screens attached in postBindings get these mediators when
            // AddView registers them; the bindings exist by then because postBindings follows
            // mapBindings.
            mediationBinder.Bind<InitScreenView>().To<InitScreenViewMediator>();
            mediationBinder.Bind<FatalErrorView>().To<FatalErrorViewMediator>();
            mediationBinder.Bind<ApplicationErrorView>().To<ApplicationErrorViewMediator>();
            mediationBinder.Bind<LayersView>().To<LayersViewMediator>();
            mediationBinder.Bind<FadeLayersView>().To<FadeLayersViewMediator>();
            mediationBinder.Bind<HudView>().To<HudViewMediator>();
            mediationBinder.Bind<AndroidBackButtonView>().To<AndroidBackButtonViewMediator>();
            mediationBinder.Bind<BravoNor.CollectionScreen.CollectionButtonView>().To<BravoNor.CollectionScreen.CollectionButtonViewMediator>();
            mediationBinder.Bind<BravoNor.CollectionScreen.CollectionScreenView>().To<BravoNor.CollectionScreen.CollectionScreenViewMediator>();
            mediationBinder.Bind<BravoNor.DeckEditor.DeckEditorInstantiatingView>().To<BravoNor.DeckEditor.DeckEditorInstantiatingViewMediator>();
            mediationBinder.Bind<BravoNor.DeckEditor.InvalidDeckComponent>().To<BravoNor.DeckEditor.InvalidDeckComponentMediator>();
            mediationBinder.Bind<DeckNameScreenView>().To<BravoNor.HeadQuarters.DeckNameScreenViewMediator>();
            commandBinder.Bind<ShowGenericMessageBoxSignal>().To<ShowGenericMessageBoxCommand>();
            commandBinder.Bind<ShowGenericYesNoMessageBoxSignal>().To<ShowGenericYesNoMessageBoxCommand>();
            commandBinder.Bind<ShowGenericErrorMessageBoxSignal>().To<ShowGenericErrorMessageBoxCommand>();
            commandBinder.Bind<HideGenericErrorMessageSignal>().To<HideGenericErrorMessageCommand>();
            commandBinder.Bind<ShowPrologueNarrativeSignal>().To<ShowPrologueNarrativeCommand>();
            commandBinder.Bind<ShowWhateverIsAfterTheSplashScreenSignal>().To<ShowWhateverIsAfterTheSplashScreenCommand>();
            // InSequence makes each command finish, including any wait it holds, before the next
            // starts: the download gate, then the menu sound bank, then the landing screen;
            // ShowLandingScreenSignal below runs only the last step.
            commandBinder.Bind<LoadAssetsAndShowLandingScreenSignal>().InSequence().To<GateForDownloadCommand>().To<LoadMenuSoundBankCommand>().To<ShowLandingScreenCommand>();
            commandBinder.Bind<ShowLandingScreenSignal>().To<ShowLandingScreenCommand>();
            commandBinder.Bind<ShowGameSignal>().To<ShowGameCommand>();
            // The automation server's StartGame plays a node with the AI for the player; a cheats build binds it with its debug menu.
            if (!DefineReader.GetInstance().IsCheatsEnabled())
            {
                // Without InSequence, SetPveCommand is started before the automated game command,
                // but the second does not wait for the first if it holds itself open.
                commandBinder.Bind<PlayAutomatedGameSignal>().To<SetPveCommand>().To<BravoNor.Cheats.Automation.PlayAutomatedGameCommand>();
            }
            // FinalizeDeckSignal is also bound as a CrossContext singleton in
            // BindProgressionAndGameOver, so a dispatch from a child context reaches this command.
            commandBinder.Bind<BravoNor.HeroSelect.FinalizeDeckSignal>().To<BravoNor.HeroSelect.FinalizeDeckSelectionCommand>();
            commandBinder.Bind<ShowSelectHeroForNewDeckScreenSignal>().To<ShowSelectHeroForNewDeckScreenCommand>();
            mediationBinder.Bind<SelectHeroForNewDeckScreenView>().To<SelectHeroForNewDeckScreenViewMediator>();
            // ShowVersusScreenSignal runs the same command as ShowGameSignal.
            commandBinder.Bind<ShowVersusScreenSignal>().To<ShowGameCommand>();
            // Every ScreenLoadedSignal dispatch, shared through the singleton bound in
            // BindRootInjections, starts these four commands in this order without any of them
            // waiting on the one before.
            commandBinder.Bind<ScreenLoadedSignal>().To<SetPresenceFromLoadedScreenCommand>().To<RegisterGUIWithSoundGeneratorCommand>().To<LoadLandingScreenDraperInterstitialCommand>()
                .To<CheckQuestNavigationCommand>();
        }

        /// <summary>
        /// The Copernicus, UI-behavior, funnel and Draper objects are all CrossContext singletons
        /// or values; the commands bound at the end react to the telemetry signals.
        /// </summary>
        private void BindTelemetryAndAds()
        {
            // Added as a component of the root object now, like the scheduler and input notifier.
            injectionBinder.Bind<HeroesCopernicusComponent>().ToValue(contextView.AddComponent<HeroesCopernicusComponent>()).CrossContext();
            injectionBinder.Bind<CopernicusFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<SamplingKeyProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpSamplingKeyProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<CopernicusCrashPoster>().ToSingleton().CrossContext();
            injectionBinder.Bind<CopernicusDataMergerAndSender>().ToSingleton().CrossContext();
            injectionBinder.Bind<CopernicusGameplayEvent>().ToSingleton().CrossContext();
            injectionBinder.Bind<CopernicusGameplayTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<CopernicusSocialUserTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<UIBehaviorProgressTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<UIBehaviorProgressPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<UIBehaviorTransitionTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<UIBehaviorTransitionTrackerReporterInterface>().To<UIBehaviorTransitionTrackerReporter>().ToSingleton().CrossContext();
            injectionBinder.Bind<FunnelProgressTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<FunnelProgressPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvPMatchProgressTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<CopernicusAssetBundleDownloadTracker>().ToSingleton().CrossContext();
            // A single instance serves every context; it answers from the stored age-compliance
            // flag and returns null for birth date and age.
            injectionBinder.Bind<AgeValidationService>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameReadySignal>().ToSingleton().CrossContext();
            // GameEndedSignal is the one the game-over sequence dispatches as its last step.
            injectionBinder.Bind<GameEndedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RecordTurnCountForMetricsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RecordPveEloUpdateSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RecordDecksForMetricsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RecordCardRewardChoiceSelectionSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UIBehaviorTransitionStartSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UIBehaviorTransitionEndSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<DraperBase>().ToSingleton().CrossContext();
            // Binding two keys in one chain makes injections of DraperService and of
            // DraperServiceHolder receive the same singleton; the rewards persister and
            // matchmaking client bindings below use the same pattern.
            injectionBinder.Bind<DraperService>().Bind<DraperServiceHolder>().To<DraperServiceHolder>().ToSingleton().CrossContext();
            injectionBinder.Bind<HeroesDraperClient>().To<HeroesDraperClientImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<HeroesDraperInterstitialCoordinator>().To<HeroesDraperInterstitialCoordinatorImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<DraperAttributesBuilderInterface>().To<HeroesDraperAttributesBuilder>().ToSingleton().CrossContext();
            injectionBinder.Bind<DraperAttributesAggregatorFactoryInterface>().To<DraperAttributesAggregatorFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<StaticDraperAttributesProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<TeamInfoDraperAttributesProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<PurchaseInfoDraperAttributesProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<PlayerProgressDraperAttributesProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpHistoryDraperAttributesProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<StorePromoDraperAttributesProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<TotalHeroUsagesDraperAttributesProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<ITimeSinceLastDraperAdTracker>().To<TimeSinceLastDraperAdTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<DraperAdShownSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ConsecutiveWinLossUpdaterFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<SwrveCampaignGroupHolder>().ToSingleton().CrossContext();
            injectionBinder.Bind<HeroesNativeAdProviderActionDelegatee>().ToSingleton().CrossContext();
            // A session-start dispatch sends the session start event and then initializes the
            // wins-since-session-start counter, as two commands on one signal.
            commandBinder.Bind<SendCopernicusSessionStartEventSignal>().To<SendCopernicusSessionStartEventCommand>().To<InitializeWinsSinceSessionStartDraperCommand>();
            commandBinder.Bind<SendCopernicusFunnelEventSignal>().To<SendCopernicusFunnelEventCommand>();
            commandBinder.Bind<SendCopernicusFuQuestEventSignal>().To<SendCopernicusFuQuestEventCommand>();
            commandBinder.Bind<SendCopernicusQuestEventSignal>().To<SendCopernicusQuestEventCommand>();
            commandBinder.Bind<SendCopernicusGameCurrencyEventSignal>().To<SendCopernicusGameCurrencyEventCommand>();
            commandBinder.Bind<SendCopernicusEcommEventSignal>().To<SendCopernicusEcommEventCommand>();
            commandBinder.Bind<SendCopernicusCraftingEventSignal>().To<SendCopernicusCraftingEventCommand>();
            commandBinder.Bind<ReportUIBehaviorTelemetrySignal>().To<SendCopernicusUIBehaviorCommand>();
            commandBinder.Bind<ReportTeamEditorEnteredForMetricsSignal>().To<ReportTeamEditorEnteredForMetricsCommand>();
            commandBinder.Bind<SendCopernicusSocialUserSignal>().To<SendCopernicusSocialUserEventCommand>();
            commandBinder.Bind<SendCopernicusAssetBundleDownloadEventSignal>().To<SendCopernicusAssetBundleDownloadEventCommand>();
            commandBinder.Bind<SendCopernicusGameplayEventSignal>().To<SendCopernicusGameplayEventCommand>();
            // InitializeCopernicusCommand also runs directly in the start sequence; this binding
            // lets other code run it again through the signal.
            commandBinder.Bind<InitializeCopernicusSignal>().To<InitializeCopernicusCommand>();
            commandBinder.Bind<RateUsAdClickedSignal>().To<RateUsAdClickedCommand>();
            commandBinder.Bind<SendCopernicusPvpRetrySignal>().To<SendCopernicusPvpRetryCommand>();
            injectionBinder.Bind<ShowPVPSignal>().ToSingleton().CrossContext();
            commandBinder.Bind<ShowScreenSignal>().To<ShowScreenFromDraperAdCommand>();
        }

        /// <summary>
        /// Progression, PvP and game-over services are CrossContext singletons, except the loadable
        /// screens and deck widget controller, which are new per injection, and the state machine
        /// below.
        /// </summary>
        private void BindProgressionAndGameOver()
        {
            // PvEProgressTracker resolves to the local tracker, with its persister bound beside it
            // as a separate singleton.
            injectionBinder.Bind<PvEProgressTracker>().To<LocalPvEProgressTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalPvEProgressPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<ProgressionDataService>().ToSingleton().CrossContext();
            injectionBinder.Bind<NodeDataService>().To<JsonNodeDataService>().ToSingleton().CrossContext();
            injectionBinder.Bind<DynamicDifficultyDataService>().ToSingleton().CrossContext();
            injectionBinder.Bind<CurrentNodeConfigGrabber>().ToSingleton().CrossContext();
            injectionBinder.Bind<ProgressionNarrativeScreenManager>().ToSingleton().CrossContext();
            injectionBinder.Bind<ProgressionNavigationModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ProgressionScreenPlayButtonStateProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameTypeSignalDecider>().ToSingleton().CrossContext();
            injectionBinder.Bind<EloCalculator>().ToSingleton().CrossContext();
            injectionBinder.Bind<EloCommandDecider>().ToSingleton().CrossContext();
            injectionBinder.Bind<UpdatePvEEloExecutable>().ToSingleton().CrossContext();
            injectionBinder.Bind<UpdatePvPDataExecutable>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpResultUpdaterDecider>().ToSingleton().CrossContext();
            injectionBinder.Bind<RankedWinPvpDataUpdater>().ToSingleton().CrossContext();
            injectionBinder.Bind<UnrankedWinPvpDataUpdater>().ToSingleton().CrossContext();
            injectionBinder.Bind<RankedLossPvpDataUpdater>().ToSingleton().CrossContext();
            injectionBinder.Bind<TierDataProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpFactionSelection>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpRewardsService>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpRankConfigService>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpRankViewDataProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpRankStarProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpRankFrameProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpRankIconProvider>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameErrorMessageFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<InactiveTimeThresholdDecider>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameOverFlowCoordinator>().To<GameOverFlowCoordinatorImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<RewardsCoordinator>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameOverRewardsGenerator>().To<GameOverRewardsGeneratorImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpMessagePoller>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpGameInitializer>().ToSingleton().CrossContext();
            injectionBinder.Bind<CopernicusGameplayMatchmakingTracker>().ToSingleton().CrossContext();
            injectionBinder.Bind<Pinger>().To<AsynchPinger>().ToSingleton().CrossContext();
            injectionBinder.Bind<PingSender>().To<WebRequestPingSender>().ToSingleton().CrossContext();
            injectionBinder.Bind<RewardsLoadableScreen>().To<RewardsLoadableScreen>().CrossContext();
            injectionBinder.Bind<SingleCardRewardLoadableScreen>().To<SingleCardRewardLoadableScreen>().CrossContext();
            injectionBinder.Bind<DeckWidgetViewController>().To<DeckWidgetViewController>().CrossContext();
            injectionBinder.Bind<GameOverRewardsPersister>().Bind<GameOverRewardsPersisterImpl>().To<GameOverRewardsPersisterImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<IMatchmakingClient>().Bind<IChallengeMatchmakingClient>().To<MatchmakingClient>().ToSingleton().CrossContext();
            // Without ToSingleton each injection gets a new state machine, and without
            // CrossContext the binding is seen only by this context.
            injectionBinder.Bind<BasicStateMachine<Cancelable>>().To<BasicStateMachine<Cancelable>>();
            injectionBinder.Bind<GameConfigUtils>().ToSingleton().CrossContext();
            // The signals from here on are injection-only singletons; several, such as
            // GameOverSignal and FinalizeDeckSignal, also have command bindings elsewhere in this
            // class.
            injectionBinder.Bind<ShowWhatsAfterProgressionScreenSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<InvalidDeckSelectedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RefreshDeckSelectionSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpDataChangedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<WinGameWebResponseReceivedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<MatchmakingCompleteSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<MatchmakingErrorSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<MatchmakingViewDismissedAfterErrorSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpGameInitSuccessSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PvpGameInitFailureSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<EndGameDueToInactivitySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SendCopernicusPvpRetrySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<StarRewardsScreenVisible>().ToSingleton().CrossContext();
            // Shared CrossContext, so a dispatch from any context reaches the game-over sequence
            // bound below.
            injectionBinder.Bind<GameOverSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BackButtonSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.HeroSelect.FinalizeDeckSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<KeepTopHudCountsInSyncWithInventorySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowPlantNarrativeMomentSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BravoNor.SettingsScreen.CloseSettingsScreenSignal>().ToSingleton().CrossContext();
            // SetPveCommand must complete before the progression screen is shown.
            commandBinder.Bind<ShowProgressionScreenSignal>().InSequence().To<SetPveCommand>().To<ShowProgressionScreenCommand>();
            commandBinder.Bind<ShowWhatsAfterProgressionScreenSignal>().To<ShowWhatsAfterProgressionScreenCommand>();
            // Node selection, next battle and replay each run one command with no PvE setting
            // step, unlike ShowProgressionScreenSignal.
            commandBinder.Bind<NodeSelectedForPlaySignal>().To<StartSelectedNodeCommand>();
            commandBinder.Bind<PlayNextBattleSignal>().To<PlayNextBattleCommand>();
            commandBinder.Bind<PlayPveBattleAgainSignal>().To<PlayPveBattleAgainCommand>();
            // The match's quest progress is counted and the quests' state after it taken before the game-over flow updates
            // or shows it; the match's end is reported once the flow has its result.
            commandBinder.Bind<GameOverSignal>().InSequence().To<ProcessHistoryForQuestsCommand>().To<ProgressFeatureUnlockQuestsCommand>()
                .To<SnapshotFinalQuestProgressCommand>().To<StartGameOverFlowCommand>().To<DispatchSignalCommand<GameEndedSignal>>();
            commandBinder.Bind<RunPostGameServerInteractionsSignal>().To<RunPostGameServerInteractionsCommand>();
            commandBinder.Bind<UpdateEloSignal>().To<UpdateEloCommand>();
            // The remaining game-over screens and coordinator notifications each map one signal to
            // one command; their order is set by whoever dispatches them, not by these bindings.
            commandBinder.Bind<ShowGameWonLossScreenSignal>().To<ShowGameWonLossScreenCommand>();
            commandBinder.Bind<GameOverScreenFinishedAnimatingSignal>().To<ShowWhatsAfterGameOverScreenFinishesAnimatingCommand>();
            commandBinder.Bind<ShowNoMoreSilverRewardsScreenSignal>().To<ShowNoMoreSilverRewardsScreenCommand>();
            commandBinder.Bind<ShowGameOverRewardsScreenSignal>().To<ShowGameOverRewardsScreenCommand>();
            commandBinder.Bind<ShowGameOverRewardsPremiumScreenSignal>().To<ShowGameOverRewardsPremiumScreenCommand>();
            commandBinder.Bind<ShowRewardedPacksSignal>().To<ShowRewardedPacksCommand>();
            commandBinder.Bind<ShowSingleCardRewardSignal>().To<ShowSingleCardRewardScreenCommand>();
            commandBinder.Bind<CardRewardingCompleteSignal>().To<NotifyRewardsCoordinatorCardRewardedCommand>();
            commandBinder.Bind<ShowStarRewardsScreenSignal>().To<ShowStarRewardsScreenCommand>();
            commandBinder.Bind<ShowPostGameFinalScreenSignal>().To<ShowPostGameFinalScreenCommand>();
            commandBinder.Bind<ShowPostGameHoldingTankSignal>().To<ShowPostGameHoldingTankCommand>();
            commandBinder.Bind<NotifyGameOverFlowCoordinatorExtraScreenShownSignal>().To<NotifyGameOverFlowCoordinatorExtraScreenShownCommand>();
            commandBinder.Bind<NotifyGameOverFlowCoordinatorExtraScreenClosedSignal>().To<NotifyGameOverFlowCoordinatorExtraScreenClosedCommand>();
            // SetPvpCommand completes before the mode select screen is shown, whichever of these
            // two signals is dispatched.
            commandBinder.Bind<ShowPVPValidatedSignal>().InSequence().To<SetPvpCommand>().To<ShowPvpModeSelectCommand>();
            commandBinder.Bind<StartNewPvpGameSignal>().InSequence().To<SetPvpCommand>().To<ShowPvpModeSelectCommand>();
            // Matchmaking show, request, dismissal and ping reporting are single-command bindings.
            commandBinder.Bind<ShowMatchMakingSignal>().To<ShowMatchmakingCommand>();
            commandBinder.Bind<SendMatchmakingRequestSignal>().To<MatchmakingStartCommand>();
            commandBinder.Bind<MatchmakingDismissedSignal>().To<MatchMakingDismissedCommand>();
            commandBinder.Bind<PingStatsSignal>().To<PingStatsReporterCommand>();
            // Mediators for the progression, game-over reward and PvP screens; each is created
            // when a view of the paired type registers with a context.
            mediationBinder.Bind<ProgressionScreenView>().To<ProgressionScreenViewMediator>();
            mediationBinder.Bind<ProgressionMapView>().To<ProgressionMapViewMediator>();
            mediationBinder.Bind<GameWonLossView>().To<GameWonLossViewMediator>();
            mediationBinder.Bind<GameOverRewardsView>().To<GameOverRewardsViewMediator>();
            mediationBinder.Bind<EarnedAllSilverView>().To<EarnedAllSilverViewMediator>();
            mediationBinder.Bind<StarRewardsScreenView>().To<StarRewardsScreenViewMediator>();
            mediationBinder.Bind<GameOverPackRewardsView>().To<GameOverPackRewardsViewMediator>();
            mediationBinder.Bind<SingleRewardGameOverView>().To<SingleRewardGameOverViewMediator>();
            mediationBinder.Bind<MatchmakingView>().To<MatchmakingViewMediator>();
            mediationBinder.Bind<PvpModeSelectView>().To<PvpModeSelectViewMediator>();
            mediationBinder.Bind<PvpFactionSelectView>().To<PvpFactionSelectViewMediator>();
        }

        /// <summary>
        /// Once removes the binding after its first dispatch, so StartAppSignal starts the app a
        /// single time. InSequence runs the commands one after another, each waiting until the one
        /// before has finished, including any it retains for asynchronous work, and in strange a
        /// command that fails stops the commands after it from running.
        /// </summary>
        private void BindStartSequence()
        {
            // Notable points of the order: the main-thread router and automation server start
            // first; strings are copied before they are initialized, and fonts after them; data
            // and pack assets load before feature toggles, and toggles before store toggles and
            // feature unlocks; Copernicus is initialized before its gameplay tracker and session
            // start; stored inventory, decks and quest progress load before a new player's
            // inventory is set up; the asset bundle download is started, then waited for; hiding
            // the init screen comes last.
            commandBinder.Bind<StartAppSignal>().InSequence().Once()
                .To<InitializeMainThreadActionRouterCommand>()
                .To<AutomationServerStartCommand>()
                .To<DebugGlobalExceptionHandlerCommand>()
                .To<MigrateExternalStorageDataCommand>()
                .To<ApplyQualitySettingsFromPreferences>()
                .To<AddUnityResourceLoaderInterpreterCommand>()
                .To<MapDefaultTransitionsCommand>()
                .To<LoadQuestAchievementMappingCommand>()
                .To<WaitForCachingCommand>()
                .To<CopyGatsDefaultLocalFileCommand>()
                .To<InitializeGatsCommand>()
                .To<WaitForGatsCommand>()
                .To<CopyLocalizedStringsCommand>()
                .To<InitializeLocalizedStringsCommand>()
                .To<InitializeLocalizedFontsCommand>()
                .To<EnforceMinimumAppVersionCommand>()
                .To<LoadDataAssetListAndCopyAssetsCommand>()
                .To<LoadPackDataCommand>()
                .To<LoadPackArtMapCommand>()
                .To<LoadProgressionDataCommand>()
                .To<LoadQuestSettingsCommand>()
                .To<InitializeFeatureTogglesCommand>()
                .To<LoadLocalFeatureToggleOverridesCommand>()
                .To<BindStoreTogglesCommand>()
                .To<InitFeatureUnlockUtilsCommand>()
                .To<InitializeCopernicusCommand>()
                .To<InitializeCopernicusGameplayTrackerCommand>()
                .To<SendCopernicusSessionStartFromAppLaunchCommand>()
                .To<SendCustomNimbleEventsCommand>()
                .To<InitializeDraperCommand>()
                .To<UpdateIdentityCommand>()
                .To<InitializeUIBehaviorTrackersCommand>()
                .To<SendCopernicusAppQuitPvpGameplayEventCommand>()
                .To<LoadLocalPlayerInventoryCommand>()
                .To<LoadLocalDecksCommand>()
                .To<LoadLocalQuestProgressCommand>()
                .To<InitializeNewPlayerInventoryCommand>()
                .To<StartPeriodicServerDataSyncCommand>()
                .To<StartSocialServiceCommand>()
                .To<FetchFriendsInformationCacheFromLocalDataCommand>()
                .To<FetchIdentityReconciliationHistoryFromLocalDataCommand>()
                .To<StartPushNoteServiceCommand>()
                .To<StartGameCenterAuthenticationCommand>()
                .To<RefreshAvailableQuestsCommand>()
                .To<PreloadStoreDataForTutorialCommand>()
                .To<BindMultiplayerConfigUrlsCommand>()
                .To<StartAssetBundleDownloadProcessCommand>()
                .To<WaitForAssetBundleDownloadCompleteCommand>()
                .To<CopyFtueStreamingAudioCommand>()
                .To<LoadAndShowSessionStartDraperInterstitialCommand>()
                .To<HideInitScreenCommand>();
        }
    }
}
