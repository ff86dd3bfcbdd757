/*
 * Registers with the injection binder the types that turn history records into game actions. These
 * are the history processor and its model, the record executor and the executable factories, one
 * processor per record kind, tutorial and quest game-event processors with their factories, event
 * triggers and event dismissers. AddBindings is the single entry point and calls each group once.
 * Types bound ToSingleton share one instance for the binder. Types bound only To themselves get a
 * new instance on each request.
 */
using strange.extensions.injector.api;

namespace BravoNor.Game {
    public static class HistoryProcessorBinder {
        /// <summary>
        /// Each helper binds a separate set of types. The quest record processors are reached only
        /// through the game event helper.
        /// </summary>
        public static void AddBindings(IInjectionBinder binder) {
            AddExecutorBindings(binder);
            AddRecordProcessorBindings(binder);
            AddGameEventDismisserBindings(binder);
            AddGameEventTriggerBindings(binder);
            AddGameEventRecordProcessorBindings(binder);
        }

        /// <summary>
        /// The model and the processor are singletons. HistoryProcessor therefore shares one
        /// position, one processed list and one run flag with whatever pauses or resumes
        /// HistoryProcessorModel.
        /// </summary>
        private static void AddExecutorBindings(IInjectionBinder binder) {
            binder.Bind<HistoryProcessorModel>().ToSingleton();
            binder.Bind<HistoryProcessor>().ToSingleton();
            binder.Bind<HistoryCreatedCardFinder>().ToSingleton();
            binder.Bind<HistoryFilter>().ToSingleton();
            // Injecting RecordExecutor, as HistoryProcessor does, yields the single
            // SignalRecordRouter instance.
            binder.Bind<RecordExecutor>().To<SignalRecordRouter>().ToSingleton();
            // Both ExecutableFactory bindings use the same type and are told apart only by name.
            // An injection point has to give Main or Delay to receive either one.
            binder.Bind<ExecutableFactory>().ToName(ExecutableFactoryKeys.Main).To<RecordExecutableFactory>().ToSingleton();
            binder.Bind<ExecutableFactory>().ToName(ExecutableFactoryKeys.Delay).To<DelayExecutableFactory>().ToSingleton();
        }

        /// <summary>
        /// There is one singleton per record kind, so any state a record processor keeps carries
        /// over across all the records it handles.
        /// </summary>
        private static void AddRecordProcessorBindings(IInjectionBinder binder) {
            binder.Bind<RecordDelayProcessor>().ToSingleton();
            binder.Bind<PhaseStartRecordProcessor>().ToSingleton();
            binder.Bind<LaneCombatStartRecordProcessor>().ToSingleton();
            binder.Bind<LaneCombatEndRecordProcessor>().ToSingleton();
            binder.Bind<ChargeBlockMeterRecordProcessor>().ToSingleton();
            binder.Bind<DamageRecordProcessor>().ToSingleton();
            binder.Bind<BlockRecordProcessor>().ToSingleton();
            binder.Bind<PlaySuperblockRecordProcessor>().ToSingleton();
            binder.Bind<KeepSuperblockRecordProcessor>().ToSingleton();
            binder.Bind<CardMoveRecordProcessor>().ToSingleton();
            binder.Bind<PlayCardRecordProcessor>().ToSingleton();
            binder.Bind<PlayOneTimeEffectRecordProcessor>().ToSingleton();
            binder.Bind<BuffRecordProcessor>().ToSingleton();
            binder.Bind<DrawCardRecordProcessor>().ToSingleton();
            binder.Bind<DrawSuperpowerRecordProcessor>().ToSingleton();
            binder.Bind<DiscardFromPlayRecordProcessor>().ToSingleton();
            binder.Bind<GameOverRecordProcessor>().ToSingleton();
            binder.Bind<TriggeredAbilityStartRecordProcessor>().ToSingleton();
            // This processor sits in a different namespace and is referenced by its full name.
            binder.Bind<Assets.Scripts.Game.RedirectAbilityStartRecordProcessor>().ToSingleton();
            binder.Bind<CreateLaneRecordProcessor>().ToSingleton();
            binder.Bind<StartGameRecordProcessor>().ToSingleton();
            binder.Bind<GainSunRecordProcessor>().ToSingleton();
            binder.Bind<HealRecordProcessor>().ToSingleton();
            binder.Bind<RevealRecordProcessor>().ToSingleton();
            binder.Bind<ReturnToHandFromPlayRecordProcessor>().ToSingleton();
            binder.Bind<CardResetRecordProcessor>().ToSingleton();
            binder.Bind<TurnStartRecordProcessor>().ToSingleton();
            binder.Bind<MulliganCardRecordProcessor>().ToSingleton();
            binder.Bind<EndMulliganRecordProcessor>().ToSingleton();
            binder.Bind<AbilityGrantedRecordProcessor>().ToSingleton();
            binder.Bind<AbilityRemovedRecordProcessor>().ToSingleton();
            binder.Bind<SunBrainRecordProcessor>().ToSingleton();
            binder.Bind<UnslowedRecordProcessor>().ToSingleton();
            binder.Bind<ModifySunCostRecordProcessor>().ToSingleton();
            binder.Bind<MinHealthBlockRecordProcessor>().ToSingleton();
            binder.Bind<ConcedeRecordProcessor>().ToSingleton();
            binder.Bind<MainPhaseTurnTimerStartRecordProcessor>().ToSingleton();
            binder.Bind<TurnTimerEndRecordProcessor>().ToSingleton();
            binder.Bind<MulliganTimerStartRecordProcessor>().ToSingleton();
            binder.Bind<InterruptTimerStartRecordProcessor>().ToSingleton();
            binder.Bind<PlayerPhaseEndRecordProcessor>().ToSingleton();
            binder.Bind<SuperBlockPhaseStartRecordProcessor>().ToSingleton();
            binder.Bind<CombatPhaseStartRecordProcessor>().ToSingleton();
            binder.Bind<RevealPhaseEndRecordProcessor>().ToSingleton();
            binder.Bind<PlayEnvironmentRecordProcessor>().ToSingleton();
        }

        private static void AddGameEventRecordProcessorBindings(IInjectionBinder binder) {
            // CrossContext lets other contexts resolve this same factory map instance.
            // InitializeGameEventsCommand fills the map via MapFactories.
            binder.Bind<GameEventRecordProcessorFactoryMap>().ToSingleton().CrossContext();
            // The pre-animation and post-animation processors are one type bound twice under
            // different names. This gives two independent singletons, which
            // InitializeGameEventsCommand fills from the same game event configs.
            binder.Bind<GameEventRecordProcessor>().ToName(GameEventRecordProcessorKeys.PreAnimation).ToSingleton();
            binder.Bind<GameEventRecordProcessor>().ToName(GameEventRecordProcessorKeys.PostAnimation).ToSingleton();
            // From here on, each processor type is bound to itself without ToSingleton, so every
            // request produces a new instance, while its factory is one shared instance. This
            // split suits factories that are asked for a processor once per config, as
            // InitializeGameEventsCommand does through CreateProcessor.
            binder.Bind<FTUEMessageRecordProcessor>().To<FTUEMessageRecordProcessor>();
            binder.Bind<FTUEMessageRecordProcessorFactory>().ToSingleton();
            binder.Bind<FTUEMessageViewFactory>().ToSingleton();
            binder.Bind<DragCardToLaneTutorialRecordProcessor>().To<DragCardToLaneTutorialRecordProcessor>();
            binder.Bind<DragCardToLaneTutorialRecordProcessorFactory>().ToSingleton();
            binder.Bind<CombatTutorialRecordProcessor>().To<CombatTutorialRecordProcessor>();
            binder.Bind<CombatTutorialRecordProcessorFactory>().ToSingleton();
            binder.Bind<ScrimEventRecordProcessor>().To<ScrimEventRecordProcessor>();
            binder.Bind<ScrimEventRecordProcessorFactory>().ToSingleton();
            binder.Bind<CutsceneEventRecordProcessor>().To<CutsceneEventRecordProcessor>();
            binder.Bind<CutsceneEventRecordProcessorFactory>().ToSingleton();
            binder.Bind<PointerEventRecordProcessor>().To<PointerEventRecordProcessor>();
            binder.Bind<PointerEventRecordProcessorFactory>().ToSingleton();
            binder.Bind<TelemetryEventRecordProcessor>().To<TelemetryEventRecordProcessor>();
            binder.Bind<TelemetryEventRecordProcessorFactory>().ToSingleton();
            binder.Bind<EnableSurprisePhaseRecordProcessor>().To<EnableSurprisePhaseRecordProcessor>();
            binder.Bind<EnableSurprisePhaseRecordProcessorFactory>().ToSingleton();
            binder.Bind<HeroIntroductionRecordProcessor>().To<HeroIntroductionRecordProcessor>();
            binder.Bind<HeroIntroductionRecordProcessorFactory>().ToSingleton();
            binder.Bind<SuggestedActionRecordProcessor>().To<SuggestedActionRecordProcessor>();
            binder.Bind<SuggestedActionRecordProcessorFactory>().ToSingleton();
            binder.Bind<DrawCardCalloutRecordProcessorFactory>().ToSingleton();
            binder.Bind<DrawCardCalloutRecordProcessor>().To<DrawCardCalloutRecordProcessor>();
            // Quest event processors are bound as part of this group and use the same split of
            // singleton factory and per-request processor.
            BindQuestRecordProcessors(binder);
        }

        /// <summary>
        /// Each pair binds a quest event factory as a singleton and its processor per request. A
        /// new quest event type needs both bindings in this shape.
        /// </summary>
        private static void BindQuestRecordProcessors(IInjectionBinder binder) {
            binder.Bind<DoHeroDamageAsFactionQuestEventRecordProcessorFactory>().ToSingleton();
            binder.Bind<DoHeroDamageAsFactionQuestEventRecordProcessor>().To<DoHeroDamageAsFactionQuestEventRecordProcessor>();
            binder.Bind<DestroyCardsQuestEventRecordProcessorFactory>().ToSingleton();
            binder.Bind<DestroyCardsQuestEventRecordProcessor>().To<DestroyCardsQuestEventRecordProcessor>();
            binder.Bind<PlayCardsQuestEventRecordProcessorFactory>().ToSingleton();
            binder.Bind<PlayCardsQuestEventRecordProcessor>().To<PlayCardsQuestEventRecordProcessor>();
            binder.Bind<WinCriteriaQuestEventRecordProcessorFactory>().ToSingleton();
            binder.Bind<WinCriteriaQuestEventRecordProcessor>().To<WinCriteriaQuestEventRecordProcessor>();
            binder.Bind<WinPvENodeQuestEventRecordProcessorFactory>().ToSingleton();
            binder.Bind<WinPvENodeQuestEventRecordProcessor>().To<WinPvENodeQuestEventRecordProcessor>();
        }

        /// <summary>
        /// Triggers are per-request with one shared factory, so separate trigger instances don't
        /// share instance state.
        /// </summary>
        private static void AddGameEventTriggerBindings(IInjectionBinder binder) {
            binder.Bind<GameEventTriggerFactory>().ToSingleton();
            binder.Bind<CardPlayedTrigger>().To<CardPlayedTrigger>();
            binder.Bind<TurnEventTrigger>().To<TurnEventTrigger>();
            binder.Bind<FirstBlockTrigger>().To<FirstBlockTrigger>();
            binder.Bind<PlayedAllCardsTrigger>().To<PlayedAllCardsTrigger>();
            binder.Bind<BeforeCombatWithBlockTrigger>().To<BeforeCombatWithBlockTrigger>();
            binder.Bind<AllInstancesOfRecordTrigger>().To<AllInstancesOfRecordTrigger>();
            binder.Bind<DrawSpecificCardTrigger>().To<DrawSpecificCardTrigger>();
            binder.Bind<AllInstancesOfPlayCardTrigger>().To<AllInstancesOfPlayCardTrigger>();
        }

        /// <summary>
        /// Dismissers follow the same split: one shared factory, and a new dismisser instance on
        /// each request.
        /// </summary>
        private static void AddGameEventDismisserBindings(IInjectionBinder binder) {
            binder.Bind<GameEventDismisserFactory>().ToSingleton();
            binder.Bind<TapScreenDismisser>().To<TapScreenDismisser>();
            binder.Bind<WaitForSecondsDismisser>().To<WaitForSecondsDismisser>();
            binder.Bind<PlayNextCardDismisser>().To<PlayNextCardDismisser>();
            binder.Bind<TapFightButtonDismisser>().To<TapFightButtonDismisser>();
        }
    }
}
