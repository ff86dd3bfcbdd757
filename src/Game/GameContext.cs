/*
 * Sets up the dependency graph of a match: mapBindings registers match state, history processors,
 * quests, board services, player behaviors, signals and commands, then the game view's mediator
 * and, in cheats builds, debug entries. Most services are singletons within the context; player
 * behaviors, AI executors and CreateCardViewAnimation are bound so each request gets a new
 * instance. Starting dispatches StartGameSignal, whose one-shot command sequence depends on the
 * match type and ends by dispatching GameReadySignal. Each time the animation queue runs empty,
 * history processing is checked before the player behavior updates.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.AI;
using BravoNor.Core.AI.Behavior;
using BravoNor.Core.Animation;
using BravoNor.Core.Services;
using BravoNor.Core.Services.AI;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.CopernicusEvents;
using BravoNor.Engine;
using BravoNor.Engine.Performance;
using BravoNor.Engine.Utilities;
using BravoNor.MapEditor;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// The context of one match, made by the match screen and gone with it, so every match starts
    /// with a fresh engine, history and board. It reads the app's cross-context bindings (GameConfig,
    /// MatchType, loaders, data services, ...); the match state that the app reads after the match
    /// (GameModel, EntityModel, History, GameOverSignal) is bound cross-context.
    /// </summary>
    public class GameContext : BaseContext
    {
        /// <summary>
        /// Started by its view once the view holds it, so the views the start creates find it.
        /// </summary>
        public GameContext(MonoBehaviour view) : base(view, false)
        {
        }

        /// <summary>
        /// Resolved from this context's binder, so it is the instance that BindCommands attaches
        /// the start sequence to.
        /// </summary>
        protected override Signal GetStartSignal()
        {
            return injectionBinder.GetInstance<StartGameSignal>();
        }

        protected override void mapBindings()
        {
            // Base bindings are mapped first; BindDebugEntries and BindCommands resolve
            // DefineReader and MatchType from the binder, so those must be bound by then, here or
            // cross-context.
            base.mapBindings();
            BindMatchState();
            HistoryProcessorBinder.AddBindings(injectionBinder);
            new InGameQuestBinder().Bind(this);
            CommonContextViewInjectableBindings.AddBindings(injectionBinder);
            BindBoard();
            BindPlayers();
            BindSignals();
            BindCommands();
            // Each GameView that appears gets a GameViewMediator attached and injected.
            mediationBinder.Bind<GameView>().To<GameViewMediator>();
            BindDebugEntries();
        }

        /// <summary>
        /// In a cheats build the debug menu also lists the match's entries while the match runs.
        /// </summary>
        private void BindDebugEntries()
        {
            // Checked at binding time: without cheats, none of the debug types below are bound and
            // this context maps no command to RequestDebugEntriesSignal.
            if (!injectionBinder.GetInstance<DefineReader>().IsCheatsEnabled())
            {
                return;
            }
            injectionBinder.Bind<GameDebugEntrySetBuilder>().ToSingleton();
            injectionBinder.Bind<ShowCardsInOpponentHandSignal>().ToSingleton();
            injectionBinder.Bind<ValidatorFactory>().ToSingleton();
            injectionBinder.Bind<ScriptedPlayInitializer>().ToSingleton();
            injectionBinder.Bind<HorribleFailureService>().ToSingleton();
            commandBinder.Bind<RequestDebugEntriesSignal>().To<GameDebugScopeCommand>();
        }

        private void BindMatchState()
        {
            injectionBinder.Bind<GameModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<EntityModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<History>().ToSingleton().CrossContext();
            // The engine services from here on are shared within this match only: one instance of
            // each serves every command and processor of the match.
            injectionBinder.Bind<EffectCollection>().ToSingleton();
            injectionBinder.Bind<EffectRouter>().ToSingleton();
            injectionBinder.Bind<GameEngine>().ToSingleton();
            injectionBinder.Bind<CardEntityFactory>().ToSingleton();
            injectionBinder.Bind<DeckModifier>().ToSingleton();
            injectionBinder.Bind<EntityStringFormatter>().ToSingleton();
            injectionBinder.Bind<GameInitializerService>().ToSingleton();
            injectionBinder.Bind<CurrentNodeConfigGrabber>().ToSingleton();
            injectionBinder.Bind<DynamicDifficultyConfigMap>().ToSingleton();
            injectionBinder.Bind<EntityUtils>().ToSingleton();
            injectionBinder.Bind<CardTypeUtils>().ToSingleton();
            injectionBinder.Bind<PlayerEntityFinder>().ToSingleton();
            injectionBinder.Bind<GameStateUtils>().ToSingleton();
            injectionBinder.Bind<TurnCountGetter>().ToSingleton();
            injectionBinder.Bind<CardGuidFinder>().ToSingleton();
            // The app may already bind these services; its bindings are kept, and these defaults
            // apply otherwise.
            BindIfMissing<NodeDataService, JsonNodeDataService>();
            BindIfMissing<DynamicDifficultyDataService, DynamicDifficultyDataService>();
            BindIfMissing<InstanceManager, InstanceManager>();
            BindIfMissing<SunCostCalculator, SunCostCalculator>();
        }

        private void BindBoard()
        {
            // The match's views are added to this context, so it has an instantiator of its own.
            injectionBinder.Bind<ResourceInstantiator>().To<UnityResourceInstantiator>().ToSingleton();
            injectionBinder.Bind<GameObjectInstantiator>().To<UnityResourceInstantiator>().ToSingleton();
            injectionBinder.Bind<EffectAnimationFactory>().ToSingleton();
            // A singleton, so everything that injects the queue adds to one ordered list, and one
            // empty signal covers them all.
            injectionBinder.Bind<EffectAnimationQueue>().ToSingleton();
            injectionBinder.Bind<EntityViewMapper>().ToSingleton();
            injectionBinder.Bind<BoardViewLookup>().ToSingleton();
            injectionBinder.Bind<VisualTurnPhaseModel>().ToSingleton();
            injectionBinder.Bind<TurnTimerModel>().ToSingleton();
            injectionBinder.Bind<GameInputStateHolder>().ToSingleton();
            // Singletons, so the hand, the board and the commands all read and write the same drag
            // and selection state.
            injectionBinder.Bind<DragModel>().ToSingleton();
            injectionBinder.Bind<TargetSelectionModel>().ToSingleton();
            injectionBinder.Bind<CardInHandController>().ToSingleton();
            injectionBinder.Bind<CardInHandStateMachine>().ToSingleton();
            injectionBinder.Bind<InGameCardTooltipManager>().ToSingleton();
            injectionBinder.Bind<TutorialMessagePresenter>().ToSingleton();
            injectionBinder.Bind<LocalPlayerBehaviorFinder>().ToSingleton();
            injectionBinder.Bind<ValidTargetSignalDispatcher>().ToSingleton();
            injectionBinder.Bind<ValidLocationSignalDispatcher>().ToSingleton();
            // Bound to itself without ToSingleton, so each request yields a new animation object.
            injectionBinder.Bind<CreateCardViewAnimation>().To<CreateCardViewAnimation>();
            injectionBinder.Bind<CardAssetUnloader>().ToSingleton();
            injectionBinder.Bind<HeroAssetUnloader>().ToSingleton();
            injectionBinder.Bind<BoardAssetUnloader>().ToSingleton();
        }

        private void BindPlayers()
        {
            // Not singletons: each injection point gets its own behavior instance.
            injectionBinder.Bind<LocalPlayerBehavior>().To<LocalPlayerBehavior>();
            injectionBinder.Bind<AiPlayerBehavior>().To<AiPlayerBehavior>();
            injectionBinder.Bind<UnityThreadedAiPlayerBehaviorRunner>().To<UnityThreadedAiPlayerBehaviorRunner>();
            // The sides take turns, so one queue, planner and context serve both AI sides.
            injectionBinder.Bind<AiActionQueue>().ToSingleton();
            injectionBinder.Bind<AiActionGenerator>().ToSingleton();
            injectionBinder.Bind<AiContext>().ToSingleton();
            injectionBinder.Bind<AiActionExecutorFactory>().ToSingleton();
            injectionBinder.Bind<AiActionExecutionMethodDecider>().ToSingleton();
            injectionBinder.Bind<AiConfigurationFactory>().ToSingleton();
            injectionBinder.Bind<PerfTracker>().ToSingleton();
            injectionBinder.Bind<PlayCardAiActionExecutor>().To<PlayCardAiActionExecutor>();
            injectionBinder.Bind<EndPhaseAiActionExecutor>().To<EndPhaseAiActionExecutor>();
        }

        private void BindSignals()
        {
            // When the app already binds it, the match dispatches on the app's instance, so the
            // app's listeners hear the result.
            BindIfMissing<GameOverSignal, GameOverSignal>();
            // Singletons, so dispatchers and listeners across the match meet on one instance of
            // each signal.
            injectionBinder.Bind<LocalPlayerTurnSignal>().ToSingleton();
            injectionBinder.Bind<ShowScrimSignal>().ToSingleton();
            injectionBinder.Bind<EnableSurprisePhaseSignal>().ToSingleton();
            injectionBinder.Bind<ScreenTappedSignal>().ToSingleton();
            injectionBinder.Bind<ShowAiProgressIndicatorSignal>().ToSingleton();
            injectionBinder.Bind<EntityBecameValidAllyTargetSignal>().ToSingleton();
            injectionBinder.Bind<EntityBecameValidEnemyTargetSignal>().ToSingleton();
            injectionBinder.Bind<LaneBecamePlayableAllyLocationSignal>().ToSingleton();
            injectionBinder.Bind<LaneBecamePlayableOpponentLocationSignal>().ToSingleton();
            BindIfMissing<RecordTurnCountForMetricsSignal, RecordTurnCountForMetricsSignal>();
        }

        private void BindCommands()
        {
            // InSequence runs the commands one after another, each waiting for a retained command
            // to release; Once unbinds the sequence after its first run, so a second
            // StartGameSignal does nothing.
            var startSequence = commandBinder.Bind<StartGameSignal>().InSequence().Once();
            // This call, passed the sequence and the match type, runs before the next line, so any
            // commands it adds come before the GameReadySignal dispatch, which ends the sequence.
            new BindConfigurationDecider().Decide(startSequence, injectionBinder.GetInstance<MatchType>()).Execute();
            startSequence.To<DispatchSignalCommand<GameReadySignal>>();
            commandBinder.Bind<ProcessHistorySignal>().To<ProcessHistoryCommand>();
            // Whenever the animation queue runs dry, history processing is checked first and only
            // then is the player behavior updated.
            commandBinder.Bind<AnimationQueueEmptySignal>().InSequence()
                .To<CheckHistoryProcessedCommand>()
                .To<UpdatePlayerBehaviorCommand>();
            // Each dispatch of these signals creates and runs a new instance of its command.
            commandBinder.Bind<PlayCardSignal>().To<PlayCardCommand>();
            commandBinder.Bind<EndTurnSignal>().To<EndTurnCommand>();
            commandBinder.Bind<ConcedForPlayerSignal>().To<ConcedeCommand>();
            commandBinder.Bind<CardInHandSelectionChangedSignal>().To<UpdateTargetSelectionModelCommand>();
            commandBinder.Bind<GameScreenClosedSignal>().To<UnloadAllGameAssetsCommand>();
        }

        /// <summary>
        /// For what the app context may already bind cross-context; the game binds its own only
        /// when it does not.
        /// </summary>
        private void BindIfMissing<TKey, TImplementation>() where TImplementation : TKey
        {
            // Example: when the app already binds NodeDataService, the match uses that binding;
            // otherwise it gets a JsonNodeDataService singleton of its own.
            if (injectionBinder.GetBinding<TKey>() == null)
            {
                injectionBinder.Bind<TKey>().To<TImplementation>().ToSingleton();
            }
        }
    }
}
