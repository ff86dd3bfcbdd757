using BravoNor;
using BravoNor.Audio;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.CopernicusEvents;
using BravoNor.Decks;
using BravoNor.Game;
using BravoNor.GameOver;
using BravoNor.Matchmaking;
using BravoNor.Multiplayer.Networking;
using BravoNor.Progression;
using BravoNor.ProgressionScreen;
using BravoNor.PVP;
using BravoNor.UI;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace Game.Tests.Progression
{
    // What the app context binds for the progression, game over, PvP and matchmaking jobs (the report to the lead
    // lists the same lines); an injection the app context binds already is kept, a command binding is made again.
    internal static class ProgressionAppBindings
    {
        public static void ApplyIfMissing(IInjectionBinder injection, ICommandBinder commands, IMediationBinder mediation)
        {
            Cross<ProgressionUtility, ProgressionUtilityImpl>(injection);
            Cross<PvEProgressTracker, LocalPvEProgressTracker>(injection);
            Cross<LocalPvEProgressPersister, LocalPvEProgressPersister>(injection);
            Cross<ProgressionDataService, ProgressionDataService>(injection);
            Cross<NodeDataService, JsonNodeDataService>(injection);
            Cross<DynamicDifficultyDataService, DynamicDifficultyDataService>(injection);
            Cross<CurrentNodeConfigGrabber, CurrentNodeConfigGrabber>(injection);
            Cross<ProgressionNarrativeScreenManager, ProgressionNarrativeScreenManager>(injection);
            Cross<ProgressionNavigationModel, ProgressionNavigationModel>(injection);
            Cross<ProgressionScreenPlayButtonStateProvider, ProgressionScreenPlayButtonStateProvider>(injection);
            Cross<SelectedDeckProvider, SelectedDeckProvider>(injection);
            Cross<DeckWidgetFactory, DeckWidgetFactory>(injection);
            Cross<DeckWidgetConfigurator, DeckWidgetConfigurator>(injection);
            if (injection.GetBinding<RewardsLoadableScreen>() == null)
            {
                injection.Bind<RewardsLoadableScreen>().To<RewardsLoadableScreen>().CrossContext();
                injection.Bind<SingleCardRewardLoadableScreen>().To<SingleCardRewardLoadableScreen>().CrossContext();
            }
            if (injection.GetBinding<DeckWidgetViewController>() == null)
            {
                injection.Bind<DeckWidgetViewController>().To<DeckWidgetViewController>().CrossContext();
            }
            Cross<GameTypeSignalDecider, GameTypeSignalDecider>(injection);
            Cross<EloCalculator, EloCalculator>(injection);
            Cross<EloCommandDecider, EloCommandDecider>(injection);
            Cross<UpdatePvEEloExecutable, UpdatePvEEloExecutable>(injection);
            Cross<UpdatePvPDataExecutable, UpdatePvPDataExecutable>(injection);
            Cross<PvpResultUpdaterDecider, PvpResultUpdaterDecider>(injection);
            Cross<RankedWinPvpDataUpdater, RankedWinPvpDataUpdater>(injection);
            Cross<UnrankedWinPvpDataUpdater, UnrankedWinPvpDataUpdater>(injection);
            Cross<RankedLossPvpDataUpdater, RankedLossPvpDataUpdater>(injection);
            Cross<TierDataProvider, TierDataProvider>(injection);
            Cross<PvpModel, PvpModel>(injection);
            Cross<PvpFactionSelection, PvpFactionSelection>(injection);
            Cross<PvpSelectionPersister, PvpSelectionPersister>(injection);
            Cross<PvpDataService, PvpDataService>(injection);
            Cross<PvpDataPersister, PvpDataPersister>(injection);
            Cross<PvpRewardsService, PvpRewardsService>(injection);
            Cross<PvpRankConfigService, PvpRankConfigService>(injection);
            Cross<PvpRankViewDataProvider, PvpRankViewDataProvider>(injection);
            Cross<PvpRankStarProvider, PvpRankStarProvider>(injection);
            Cross<PvpRankFrameProvider, PvpRankFrameProvider>(injection);
            Cross<PvpRankIconProvider, PvpRankIconProvider>(injection);
            Cross<GameErrorMessageFactory, GameErrorMessageFactory>(injection);
            Cross<InactiveTimeThresholdDecider, InactiveTimeThresholdDecider>(injection);
            Cross<GameOverFlowCoordinator, GameOverFlowCoordinatorImpl>(injection);
            Cross<RewardsCoordinator, RewardsCoordinator>(injection);
            Cross<GameOverRewardsGenerator, GameOverRewardsGeneratorImpl>(injection);
            if (injection.GetBinding<GameOverRewardsPersister>() == null)
            {
                injection.Bind<GameOverRewardsPersister>().Bind<GameOverRewardsPersisterImpl>().To<GameOverRewardsPersisterImpl>().ToSingleton().CrossContext();
            }
            if (injection.GetBinding<IMatchmakingClient>() == null)
            {
                injection.Bind<IMatchmakingClient>().Bind<IChallengeMatchmakingClient>().To<MatchmakingClient>().ToSingleton().CrossContext();
            }
            Cross<PvpMessagePoller, PvpMessagePoller>(injection);
            Cross<PvpGameInitializer, PvpGameInitializer>(injection);
            Cross<CopernicusGameplayMatchmakingTracker, CopernicusGameplayMatchmakingTracker>(injection);
            Cross<Pinger, AsynchPinger>(injection);
            Cross<PingSender, WebRequestPingSender>(injection);
            if (injection.GetBinding<BasicStateMachine<Cancelable>>() == null)
            {
                injection.Bind<BasicStateMachine<Cancelable>>().To<BasicStateMachine<Cancelable>>();
            }
            foreach (System.Type signal in new[] { typeof(ShowWhatsAfterProgressionScreenSignal), typeof(InvalidDeckSelectedSignal),
                typeof(RefreshDeckSelectionSignal), typeof(PvpDataChangedSignal), typeof(WinGameWebResponseReceivedSignal),
                typeof(MatchmakingCompleteSignal), typeof(MatchmakingErrorSignal), typeof(MatchmakingViewDismissedAfterErrorSignal),
                typeof(PvpGameInitSuccessSignal), typeof(PvpGameInitFailureSignal), typeof(EndGameDueToInactivitySignal),
                typeof(SendCopernicusPvpRetrySignal), typeof(StarRewardsScreenVisible), typeof(GameOverSignal), typeof(BackButtonSignal),
                typeof(BravoNor.HeroSelect.FinalizeDeckSignal), typeof(KeepTopHudCountsInSyncWithInventorySignal), typeof(ShowPlantNarrativeMomentSignal),
                typeof(BravoNor.SettingsScreen.CloseSettingsScreenSignal) })
            {
                if (injection.GetBinding(signal, null) == null)
                {
                    injection.Bind(signal).ToSingleton().CrossContext();
                }
            }

            Command<ShowProgressionScreenSignal>(commands).InSequence().To<SetPveCommand>().To<ShowProgressionScreenCommand>();
            Command<ShowWhatsAfterProgressionScreenSignal>(commands).To<ShowWhatsAfterProgressionScreenCommand>();
            Command<NodeSelectedForPlaySignal>(commands).To<StartSelectedNodeCommand>();
            Command<PlayNextBattleSignal>(commands).To<PlayNextBattleCommand>();
            Command<PlayPveBattleAgainSignal>(commands).To<PlayPveBattleAgainCommand>();
            Command<GameOverSignal>(commands).To<StartGameOverFlowCommand>();
            Command<RunPostGameServerInteractionsSignal>(commands).To<RunPostGameServerInteractionsCommand>();
            Command<UpdateEloSignal>(commands).To<UpdateEloCommand>();
            Command<ShowGameWonLossScreenSignal>(commands).To<ShowGameWonLossScreenCommand>();
            Command<GameOverScreenFinishedAnimatingSignal>(commands).To<ShowWhatsAfterGameOverScreenFinishesAnimatingCommand>();
            Command<ShowNoMoreSilverRewardsScreenSignal>(commands).To<ShowNoMoreSilverRewardsScreenCommand>();
            Command<ShowGameOverRewardsScreenSignal>(commands).To<ShowGameOverRewardsScreenCommand>();
            Command<ShowGameOverRewardsPremiumScreenSignal>(commands).To<ShowGameOverRewardsPremiumScreenCommand>();
            Command<ShowRewardedPacksSignal>(commands).To<ShowRewardedPacksCommand>();
            Command<ShowSingleCardRewardSignal>(commands).To<ShowSingleCardRewardScreenCommand>();
            Command<CardRewardingCompleteSignal>(commands).To<NotifyRewardsCoordinatorCardRewardedCommand>();
            Command<ShowStarRewardsScreenSignal>(commands).To<ShowStarRewardsScreenCommand>();
            Command<ShowPostGameFinalScreenSignal>(commands).To<ShowPostGameFinalScreenCommand>();
            Command<ShowPostGameHoldingTankSignal>(commands).To<ShowPostGameHoldingTankCommand>();
            Command<NotifyGameOverFlowCoordinatorExtraScreenShownSignal>(commands).To<NotifyGameOverFlowCoordinatorExtraScreenShownCommand>();
            Command<NotifyGameOverFlowCoordinatorExtraScreenClosedSignal>(commands).To<NotifyGameOverFlowCoordinatorExtraScreenClosedCommand>();
            Command<LoadMenuSoundBankSignal>(commands).InSequence().To<LoadMenuSoundBankCommand>().To<NotifyGameOverFlowCoordinatorSoundBanksSwappedCommand>();
            Command<ShowPVPValidatedSignal>(commands).InSequence().To<SetPvpCommand>().To<ShowPvpModeSelectCommand>();
            Command<StartNewPvpGameSignal>(commands).InSequence().To<SetPvpCommand>().To<ShowPvpModeSelectCommand>();
            Command<ShowMatchMakingSignal>(commands).To<ShowMatchmakingCommand>();
            Command<SendMatchmakingRequestSignal>(commands).To<MatchmakingStartCommand>();
            Command<MatchmakingDismissedSignal>(commands).To<MatchMakingDismissedCommand>();
            Command<PingStatsSignal>(commands).To<PingStatsReporterCommand>();

            mediation.Bind<ProgressionScreenView>().To<ProgressionScreenViewMediator>();
            mediation.Bind<ProgressionMapView>().To<ProgressionMapViewMediator>();
            mediation.Bind<GameWonLossView>().To<GameWonLossViewMediator>();
            mediation.Bind<GameOverRewardsView>().To<GameOverRewardsViewMediator>();
            mediation.Bind<EarnedAllSilverView>().To<EarnedAllSilverViewMediator>();
            mediation.Bind<StarRewardsScreenView>().To<StarRewardsScreenViewMediator>();
            mediation.Bind<GameOverPackRewardsView>().To<GameOverPackRewardsViewMediator>();
            mediation.Bind<SingleRewardGameOverView>().To<SingleRewardGameOverViewMediator>();
            mediation.Bind<MatchmakingView>().To<MatchmakingViewMediator>();
            mediation.Bind<PvpModeSelectView>().To<PvpModeSelectViewMediator>();
            mediation.Bind<PvpFactionSelectView>().To<PvpFactionSelectViewMediator>();
        }

        private static void Cross<TKey, TValue>(IInjectionBinder injection) where TValue : TKey
        {
            if (injection.GetBinding<TKey>() == null)
            {
                injection.Bind<TKey>().To<TValue>().ToSingleton().CrossContext();
            }
        }

        private static ICommandBinding Command<TSignal>(ICommandBinder commands)
        {
            commands.Unbind<TSignal>();
            return commands.Bind<TSignal>();
        }
    }
}
