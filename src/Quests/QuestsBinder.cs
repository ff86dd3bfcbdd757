/*
 * Registers the quest feature with the Strange context: services and signals in the injection
 * binder, view-to-mediator pairs, and signal-to-command mappings. Most bindings use
 * ToSingleton().CrossContext(), so one shared instance serves every context. Private helpers group
 * the hero-quest, persistence and out-of-game bindings, and the two override methods call them.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Draper;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Quests.HeroQuest;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace BravoNor.Quests
{
    public class QuestsBinder : MvcsContextBinder
    {
        /// <summary>
        /// Creates a new binder on each call rather than returning a cached one.
        /// </summary>
        public static QuestsBinder GetInstance()
        {
            return new QuestsBinder();
        }

        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            // Interface-to-implementation binding: injecting QuestDataService yields the shared
            // JsonQuestDataService.
            injectionBinder.Bind<QuestDataService>().To<JsonQuestDataService>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestConfigDataService>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestDefinitionDataService>().ToSingleton().CrossContext();
            // Binds a loaded asset as a fixed value. Resources.Load returns null if no asset of
            // that type exists at this Resources path, and that null would then be injected.
            // QuestDefinitionUtils and QuestProgressUtils read the active linear progression from
            // it.
            injectionBinder.Bind<HeroesQuestSettings>().ToValue(UnityEngine.Resources.Load<HeroesQuestSettingsComponent>("Quests/HeroesQuestSettings")).CrossContext();
            injectionBinder.Bind<QuestRefreshTimeKeeper>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestProvider>().To<QuestProviderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClientQuestHolder>().ToSingleton().CrossContext();
            injectionBinder.Bind<IHeroQuestProgressService>().To<HeroQuestProgressService>().ToSingleton().CrossContext();
            // Has no ToSingleton, so each injection gets a new HeroQuestChainDataService.
            injectionBinder.Bind<IHeroQuestChainDataService>().To<HeroQuestChainDataService>().CrossContext();
            injectionBinder.Bind<HeroQuestProgressDraperAttributesProvider>().ToSingleton().CrossContext();
            // Must be a singleton because the queue and in-flight state live on the instance;
            // separate instances would not serialize with each other.
            injectionBinder.Bind<QuestWebRedeemer>().ToSingleton().CrossContext();

            injectionBinder.Bind<NewQuestAvailableSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<TurnInPendingQuestsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestRedemptionCompletedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestCompletedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestAvailabilityUpdatedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowRewardsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<DoGameOverQuestRollupFlowSignal>().ToSingleton().CrossContext();
            // A singleton that is not CrossContext, so it is visible only in this context.
            injectionBinder.Bind<QuestScreenIsVisibleSignal>().ToSingleton();
            injectionBinder.Bind<CheckQuestCompletionSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<JsonFeatureUnlockQuestDataService>().ToSingleton().CrossContext();


            // Both utility classes are shared singletons across contexts.
            injectionBinder.Bind<QuestDefinitionUtils>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestProgressUtils>().ToSingleton().CrossContext();

            injectionBinder.Bind<FeatureUnlockUtils>().To<UserBasedFeatureUnlockUtils>().ToSingleton().CrossContext();
            injectionBinder.Bind<ToastMessageAndImageNameDecider>().ToSingleton().CrossContext();
            // Another singleton that is not shared across contexts.
            injectionBinder.Bind<FeatureUnlockToastArgumentSetter>().ToSingleton();

            injectionBinder.Bind<SyncQuestsSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SyncQuestProgressSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<QuestAchievementMonitor>().ToSingleton().CrossContext();
            injectionBinder.Bind<FeatureUnlockToastScreenDismissedSignal>().ToSingleton().CrossContext();

            // Injecting QuestProgressMigrator yields SoftLaunchQuestProgressMigrator.
            injectionBinder.Bind<QuestProgressMigrator>().To<SoftLaunchQuestProgressMigrator>().ToSingleton().CrossContext();

            injectionBinder.Bind<CopernicusQuestMetricsSender>().ToSingleton().CrossContext();

            injectionBinder.Bind<GameOverQuestProgressModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameOverQuestRollupPresentationGenerator>().ToSingleton().CrossContext();

            // Self-bindings without ToSingleton give a new instance on each injection; only
            // QuestPanelFactory among these is CrossContext.
            injectionBinder.Bind<FeatureUnlockToastLoadableScreen>().To<FeatureUnlockToastLoadableScreen>();
            injectionBinder.Bind<PrefabListLoadableScreenWithContext>().To<PrefabListLoadableScreenWithContext>();
            injectionBinder.Bind<QuestPanelFactory>().To<QuestPanelFactory>().CrossContext();

            BindHeroQuestSignals(injectionBinder);

            BindQuestPersistenceBindings(injectionBinder);
            BindOutOfGameQuestBindings(injectionBinder);

            // The panel view args and the reward tween util resolve to these concrete singletons.
            injectionBinder.Bind<QuestPanelViewArgFactory>().To<NormalQuestPanelViewArgFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<IQuestRewardTweenUtil>().To<QuestRewardTweenTweenUtil>().ToSingleton().CrossContext();

            // The popup queue, displayer and factory all resolve to Heroes-specific singletons.
            injectionBinder.Bind<QuestPopupQueue>().To<HeroesQuestPopupQueue>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestPopupDisplayer>().To<HeroesQuestPopupDisplayer>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestPopupFactory>().To<HeroesQuestPopupFactory>().ToSingleton().CrossContext();
            injectionBinder.Bind<ShowQuestPopupsFromQueueSignal>().ToSingleton().CrossContext();

            // Record history and its processor are shared singletons.
            injectionBinder.Bind<QuestProgressRecordHistory>().To<HeroesQuestProgressRecordHistory>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestProgressRecordHistoryProcessor>().To<QuestProgressRecordHistoryProcessor>().ToSingleton().CrossContext();
        }

        /// <summary>
        /// Progress persistence bindings: the recording signal, the recorder, the provider that
        /// QuestProgressUtils reads, the local persisters (full, delta and sync), the progress and
        /// delta holders, and the DTO translator.
        /// </summary>
        private static void BindQuestPersistenceBindings(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<RecordQuestProgressSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<QuestProgressRecorder>().ToSingleton().CrossContext();
            // This provider supplies the progression state and per-event progress that
            // QuestProgressUtils uses.
            injectionBinder.Bind<QuestProgressProvider>().To<QuestProgressProviderImpl>().ToSingleton().CrossContext();

            injectionBinder.Bind<LocalQuestProgressPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalQuestProgressDeltaPersister>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalQuestProgressSyncPersister>().ToSingleton().CrossContext();

            // Holder interfaces resolve to their Impl singletons.
            injectionBinder.Bind<QuestProgressHolder>().To<QuestProgressHolderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestProgressDeltaHolder>().To<QuestProgressDeltaHolderImpl>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestProgressDtoTranslator>().ToSingleton().CrossContext();
        }

        /// <summary>
        /// Each pair attaches the given mediator to instances of the view type.
        /// </summary>
        public override void BindMediators(IMediationBinder mediationBinder)
        {
            mediationBinder.Bind<QuestScreenView>().To<QuestScreenViewMediator>();

            mediationBinder.Bind<QuestButtonView>().To<QuestButtonViewMediator>();

            mediationBinder.Bind<QuestPopupView>().To<QuestPopupViewMediator>();

            mediationBinder.Bind<QuestFeaturedSkuScreenView>().To<QuestFeaturedSkuScreenViewMediator>();

            mediationBinder.Bind<FeatureUnlockToastScreenView>().To<FeatureUnlockToastScreenMediator>();

            mediationBinder.Bind<QuestRollupScreenStrangeView>().To<QuestRollupScreenStrangeMediator>();

            mediationBinder.Bind<HeroQuestPanelController>().To<HeroQuestPanelControllerMediator>();
        }

        /// <summary>
        /// Dispatching a bound signal runs its command.
        /// </summary>
        public override void BindCommands(ICommandBinder commandBinder)
        {
            commandBinder.Bind<CheckQuestCompletionSignal>().To<CheckQuestCompletionCommand>();
            commandBinder.Bind<TurnInPendingQuestsSignal>().To<TurnInPendingQuestsCommand>();

            commandBinder.Bind<RecordQuestProgressSignal>().To<RecordQuestProgressCommand>();
            commandBinder.Bind<QuestCompletedSignal>().To<CheckQuestAchievementUnlockedCommand>();
            // Bound with no command attached.
            commandBinder.Bind<QuestProgressedSignal>();
            // A newly available quest is added to the record history.
            commandBinder.Bind<NewQuestAvailableSignal>().To<AddNewQuestToQuestProgressRecordHistoryCommand>();

            commandBinder.Bind<CheatCompleteQuestSignal>().To<CheatCompleteQuestCommand>();
            commandBinder.Bind<ShowQuestScreenSignal>().To<ShowQuestScreenCommand>();

            // The quest list and quest progress sync through separate commands.
            commandBinder.Bind<SyncQuestsSignal>().To<SyncAvailableQuestsCommand>();
            commandBinder.Bind<SyncQuestProgressSignal>().To<SyncQuestProgressCommand>();

            commandBinder.Bind<DebugResetQuestsSignal>().To<DebugResetQuestsCommand>();
            commandBinder.Bind<DebugResetHeroQuestsSignal>().To<DebugResetHeroQuestsCommand>();
            commandBinder.Bind<DebugGrantHeroQuestSignal>().To<DebugGrantHeroQuestCommand>();
            commandBinder.Bind<DebugSetQuestLinearProgressionSignal>().To<DebugSetQuestLinearProgressionCommand>();

            // The game-over rollup signal opens the rollup screen.
            commandBinder.Bind<DoGameOverQuestRollupFlowSignal>().To<ShowQuestRollupScreenCommand>();

            commandBinder.Bind<ShowRewardsSignal>().To<ShowRewardsCommand>();
            commandBinder.Bind<ShowFeatureUnlockToastScreenSignal>().To<ShowFeatureUnlockToastScreenCommand>();

            commandBinder.Bind<ShowQuestPopupsFromQueueSignal>().To<ShowQuestPopupsFromQueueCommand>();
            // Popups are queued from the condensed record history using the flags in
            // QueuePopupsFromRecordHistoryParams.
            commandBinder.Bind<QueueQuestPopupsFromCondensedQuestRecordHistorySignal>().To<QueueQuestPopupsFromCondensedQuestRecordHistoryCommand>();

            commandBinder.Bind<ClearQuestRecordHistorySignal>().To<ClearQuestRecordHistoryCommand>();

            BindOutOfGameQuestCommands(commandBinder);
            BindHeroQuestCommands(commandBinder);
        }

        /// <summary>
        /// Besides the popup signal, this also binds the panel creator, the reward card controller
        /// and the DeckEditor lock signals as shared singletons.
        /// </summary>
        private static void BindHeroQuestSignals(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<HeroQuestPanelCreator>().To<HeroQuestPanelCreator>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestRewardCardViewController>().To<QuestRewardCardViewController>().ToSingleton().CrossContext();
            injectionBinder.Bind<QueueHeroQuestPopupSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<DeckEditor.LockedItemSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<DeckEditor.CancelLockedItemSignal>().ToSingleton().CrossContext();
           
        }

        private static void BindHeroQuestCommands(ICommandBinder commandBinder)
        {
            commandBinder.Bind<QueueHeroQuestPopupSignal>().To<QueueHeroQuestPopupCommand>();
        }

        private static void BindOutOfGameQuestCommands(ICommandBinder commandBinder)
        {
            // InSequence runs CheckCraftingQuestsCommand and then
            // CheckCraftSpecificCardQuestsCommand for each dispatch.
            commandBinder.Bind<ProgressCraftingQuestSignal>().To<CheckCraftingQuestsCommand>().To<CheckCraftSpecificCardQuestsCommand>().InSequence();
            commandBinder.Bind<ProgressPvpRankQuestsSignal>().To<ProgressPvpRankQuestsCommand>();
        }

        /// <summary>
        /// The PvP rank signal gets its command in BindOutOfGameQuestCommands.
        /// </summary>
        private static void BindOutOfGameQuestBindings(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<ProgressPvpRankQuestsSignal>().ToSingleton().CrossContext();

            // Bound for injection only, not to any signal.
            injectionBinder.Bind<UpdatePvpRankQuestCommand>().CrossContext();
        }

    }
}
