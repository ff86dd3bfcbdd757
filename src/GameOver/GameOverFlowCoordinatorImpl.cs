/*
 * Drives the post-game sequence as one chain of states: the won/lost screen, game rewards, ranked
 * star rewards, PVP rank-up and tier-up rewards, post-game narrative, the final screen, a holding
 * screen, a sound bank swap, quest pack opening, a hero reward choice, a wait for post-game server
 * calls, and an interstitial, before a final action is dispatched. StartGameOverFlow rebuilds the
 * machine, stores the request that most steps read, and starts the server interactions alongside
 * the screens. Each entry action either shows a screen and waits for a public handler to raise the
 * next event, or raises that event at once when the step does not apply. The final action chosen
 * at the final screen is stored. It is read later for the hero reward screen's next-screen name
 * and for the signal dispatched when the flow ends.
 */
using LanroNix.DraperClient;
using BravoNor.Cheats;
using BravoNor.Common;
using BravoNor.DeckEditor;
using BravoNor.Draper;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.HeroReward;
using BravoNor.Identity;
using BravoNor.Multiplayer.Networking;
using BravoNor.PackOpening;
using BravoNor.Progression;
using BravoNor.PVP;
using BravoNor.Quests;
using BravoNor.SettingsScreen;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;
using BravoNor.Engine.Data;
using BravoNor.Purchasing;

namespace BravoNor.GameOver
{
    public class GameOverFlowCoordinatorImpl : GameOverFlowCoordinator
    {
        /// <summary>
        /// Title keys handed to RewardsCoordinator for the game rewards, rank-up rewards and
        /// tier-up rewards screens respectively.
        /// </summary>
        public const string REWARDS_TITLE = "REWARDS_TITLE";
        public const string RANK_REWARDS_TITLE = "RANK_REWARDS_TITLE";
        public const string TIER_REWARDS_TITLE = "TIER_REWARDS_TITLE";

        /// <summary>
        /// Set by StartListeningForWinGameWebRequest and cleared by the stop call or when the
        /// win-game response arrives; while true, the star rewards step waits for that response
        /// before reading rank data.
        /// </summary>
        private bool IsPendingRankedPvpReporting;

        [Inject]
        public KeepTopHudCountsInSyncWithInventorySignal KeepTopHudCountsInSyncWithInventorySignal { private get; set; }

        [Inject]
        public RunPostGameServerInteractionsSignal RunPostGameServerInteractionsSignal { private get; set; }

        [Inject]
        public ShowGameWonLossScreenSignal ShowGameWonLossScreenSignal { private get; set; }

        [Inject]
        public ShowStarRewardsScreenSignal ShowStarRewardsScreenSignal { private get; set; }

        [Inject]
        public ShowPostGameFinalScreenSignal ShowPostGameFinalScreenSignal { private get; set; }

        [Inject]
        public ShowDeckEditorFtueSignal ShowDeckEditorFtueSignal { private get; set; }

        [Inject]
        public PlayNextBattleSignal PlayNextBattleSignal { private get; set; }

        [Inject]
        public PlayPveBattleAgainSignal PlayPveBattleAgainSignal { private get; set; }

        [Inject]
        public LoadMenuSoundBankSignal LoadMenuSoundBankSignal { private get; set; }

        [Inject]
        public StartNewPvpGameSignal StartNewPvpGameSignal { private get; set; }

        [Inject]
        public ShowPlantNarrativeMomentSignal ShowPlantNarrativeMomentSignal { private get; set; }

        [Inject]
        public HeroRewardChoiceUnlockedSignal HeroRewardChoiceUnlockedSignal { private get; set; }

        [Inject]
        public ApplyTopHudConfigSignal ApplyTopHudConfigSignal { private get; set; }

        [Inject]
        public CloseSettingsScreenSignal CloseSettingsScreenSignal { private get; set; }

        [Inject]
        public DismissCardInspectionSignal DismissCardInspectionSignal { private get; set; }

        [Inject]
        public WinGameWebResponseReceivedSignal WinGameWebResponseReceivedSignal { private get; set; }

        [Inject]
        public ShowPostGameHoldingTankSignal ShowPostGameHoldingTankSignal { private get; set; }

        [Inject]
        public PackOpeningFinishedSignal PackOpeningFinishedSignal { private get; set; }

        [Inject]
        public HeroesDraperInterstitialCoordinator HeroesDraperInterstitialCoordinator { private get; set; }

        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public ProgressionNarrativeScreenManager ProgressionNarrativeScreenManager { private get; set; }

        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }

        [Inject]
        public FeatureUnlockUtils FeatureUnlockUtils { private get; set; }

        [Inject]
        public HeroRewardChoiceConfigBuilder HeroRewardChoiceConfigBuilder { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public MatchType MatchType { private get; set; }

        [Inject]
        public DebugConfig DebugConfig { private get; set; }

        [Inject]
        public RewardsCoordinator RewardsCoordinator { private get; set; }

        [Inject]
        public PvpRewardsService PvpRewardsService { private get; set; }

        [Inject]
        public PvpRankViewDataProvider DataProvider { private get; set; }

        [Inject]
        public PvpModel PvpModel { private get; set; }

        [Inject]
        public GameOverQuestProgressModel GameOverQuestProgressModel { private get; set; }

        [Inject]
        public InitializePackOpeningSceneFromPlayerInventorySignal InitializePackOpeningSceneFromPlayerInventorySignal { private get; set; }

        [Inject]
        public UnopenedPacksService UnopenedPacksService { private get; set; }

        [Inject]
        public UpdatePvpRankQuestCommand UpdatePvpRankQuestCommand { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// Built in Init and rebuilt on every StartGameOverFlow, so each game starts with fresh
        /// transitions; every public handler moves the flow only through its Event calls.
        /// </summary>
        protected GenericStateMachine<GameOverFlowState, GameOverFlowEvent> FlowStateMachine;

        /// <summary>
        /// Request for the game being wrapped up; assigned in StartGameOverFlow and read by most
        /// entry actions, including the server-completion callback.
        /// </summary>
        protected GameOverCoordinationRequest CurrentFlowRequest;
        /// <summary>
        /// Set only by FinishGameOverFlow(finalAction), and until then holds the enum's default;
        /// read by GetNextScreenName and by the parameterless FinishGameOverFlow.
        /// </summary>
        private GameOverFlowFinalAction CurrentFinalActionType;

        [PostConstruct]
        public void Init()
        {
            BuildInterstitialStateMachine();
        }

        /// <summary>
        /// Registers each transition as (from state, event, to state, entry action). The main path
        /// runs from GamePlayed to AllDone; only DraperInterstitial branches, into a one-click
        /// purchase flow or an extra screen, and both branches also end in FinishGameOverFlow.
        /// RewardScreenFinished is registered for three consecutive states, so which step it ends
        /// depends on the current state.
        /// </summary>
        private void BuildInterstitialStateMachine()
        {
            GenericStateMachine<GameOverFlowState, GameOverFlowEvent> gameWonLostStateMachine =
                new GenericStateMachine<GameOverFlowState, GameOverFlowEvent>()
                {
                    ChannelLogger = ChannelLogger,
                    LogChannel = "GAME"
                };
            // The entry action reads CurrentFlowRequest, so the request must be assigned before
            // GameWonLost is raised.
            gameWonLostStateMachine.AddEventHandler(
                GameOverFlowState.GamePlayed,
                GameOverFlowEvent.GameWonLost,
                GameOverFlowState.GameOverScreenWonLost,
                () => { ShowGameWonOrLostScreen(CurrentFlowRequest.WonGame); }
            );
            gameWonLostStateMachine.AddEventHandler(
                GameOverFlowState.GameOverScreenWonLost,
                GameOverFlowEvent.GameOverScreenFinishedAnimating,
                GameOverFlowState.Rewards,
                CheckForReward
            );
            gameWonLostStateMachine.AddEventHandler(
                GameOverFlowState.Rewards,
                GameOverFlowEvent.RewardScreenFinished,
                GameOverFlowState.StarRewards,
                CheckForStarRewards
            );
            gameWonLostStateMachine.AddEventHandler(
                GameOverFlowState.StarRewards,
                GameOverFlowEvent.StarScreenFinished,
                GameOverFlowState.RankUpRewards,
                CheckForRankUpRewards
            );
            gameWonLostStateMachine.AddEventHandler(
                GameOverFlowState.RankUpRewards,
                GameOverFlowEvent.RewardScreenFinished,
                GameOverFlowState.TierUpRewards,
                CheckForTierUpRewards
            );
            gameWonLostStateMachine.AddEventHandler(
                GameOverFlowState.TierUpRewards,
                GameOverFlowEvent.RewardScreenFinished,
                GameOverFlowState.PostGameNarrative,
                CheckForPostGameNarrative
            );
            gameWonLostStateMachine.AddEventHandler(
                GameOverFlowState.PostGameNarrative,
                GameOverFlowEvent.NarrativeComplete,
                GameOverFlowState.FinalScreen,
                ShowPostGameFinalScreen
            );
            gameWonLostStateMachine.AddEventHandler(
                GameOverFlowState.FinalScreen,
                GameOverFlowEvent.FinishGameOverFlowCalled,
                GameOverFlowState.LoadingEmptyScreen,
                ShowPostGameHoldingTank
            );
            // Only the sound bank load is dispatched here; the flow continues when
            // SoundBanksSwapped raises DoneSwappingSoundBanks.
            gameWonLostStateMachine.AddEventHandler(
                GameOverFlowState.LoadingEmptyScreen,
                GameOverFlowEvent.EmptyScreenLoaded,
                GameOverFlowState.SwappingSoundBanks, 
                () => LoadMenuSoundBankSignal.Dispatch()
            );
            gameWonLostStateMachine.AddEventHandler(
                GameOverFlowState.SwappingSoundBanks, 
                GameOverFlowEvent.DoneSwappingSoundBanks,
                GameOverFlowState.QuestPackOpening,
                ShowQuestPackOpening
            );
            gameWonLostStateMachine.AddEventHandler(
                GameOverFlowState.QuestPackOpening,
                GameOverFlowEvent.QuestPackOpeningDone,
                GameOverFlowState.ShowingHeroRewardScreen,
                ShowHeroRewardScreen
            );
            // The same completion check also runs from the server callback, so
            // ServerCallsCompleted is raised whichever of the two happens last.
            gameWonLostStateMachine.AddEventHandler(
                GameOverFlowState.ShowingHeroRewardScreen,
                GameOverFlowEvent.HeroRewardScreenShowed,
                GameOverFlowState.WaitingForServerCallsToComplete,
                CheckForServerCallsCompletion
            );
            gameWonLostStateMachine.AddEventHandler(
                GameOverFlowState.WaitingForServerCallsToComplete,
                GameOverFlowEvent.ServerCallsCompleted,
                GameOverFlowState.DraperInterstitial,
                ShowDraperInterstitial
            );
            gameWonLostStateMachine.AddEventHandler(
                GameOverFlowState.DraperInterstitial,
                GameOverFlowEvent.InterstitialDone,
                GameOverFlowState.AllDone,
                FinishGameOverFlow
            );
            // Empty entry actions: these transitions only hold the machine until the purchase flow
            // finishes or the extra screen closes, and both of those then finish the flow.
            gameWonLostStateMachine.AddEventHandler(
                GameOverFlowState.DraperInterstitial,
                GameOverFlowEvent.OneClickPurchaseFlowStarted,
                GameOverFlowState.OneClickPurchaseFlow,
                () => { });
            gameWonLostStateMachine.AddEventHandler(
                GameOverFlowState.OneClickPurchaseFlow,
                GameOverFlowEvent.OneClickPurchaseFlowFinished,
                GameOverFlowState.AllDone,
                FinishGameOverFlow
            );
            gameWonLostStateMachine.AddEventHandler(
                GameOverFlowState.DraperInterstitial,
                GameOverFlowEvent.ShowScreen,
                GameOverFlowState.ScreenShown,
                () => { });
            gameWonLostStateMachine.AddEventHandler(
                GameOverFlowState.ScreenShown,
                GameOverFlowEvent.ScreenClosed,
                GameOverFlowState.AllDone,
                FinishGameOverFlow
            );
            FlowStateMachine = gameWonLostStateMachine;
        }

        /// <summary>
        /// With fake tier-up rewards on, the service's value is replaced by a fixed debug reward of
        /// 12 gems, 808 silver and one fake pack. The tier-up screen shows for any PVP match, or
        /// when forced, as long as rewards exist; otherwise RewardScreenFinished is raised at once,
        /// moving TierUpRewards to PostGameNarrative.
        /// </summary>
        private void CheckForTierUpRewards()
        {
            if (DebugConfig.UseFakeTierUpRewards)
            {
                PvpRewardsService.TierUpRewards = new Rewards()
                {
                    Gems = 12,
                    Silver = 808,
                    Packs = new List<UnopenedBoosterPack>()
                        {
                            MakeFakeBoosterPack()
                        }
                };
            }
            if ((DebugConfig.ForceRankedPvpRewardsMoments || MatchType.IsPvp()) && PvpRewardsService.TierUpRewards != null)
                RewardsCoordinator.Start(PvpRewardsService.TierUpRewards, TIER_REWARDS_TITLE, RewardScreenFinished);
            else
               RewardScreenFinished();
        }

        /// <summary>
        /// Builds a debug pack of a fixed type holding three non-hero entries; it is used by the
        /// fake rank-up and tier-up rewards.
        /// </summary>
        private UnopenedBoosterPack MakeFakeBoosterPack()
        {
            var contents = new List<BoosterPackContents>();
            contents.Add(new BoosterPackContents { IsHero = false, Id = "123" });
            contents.Add(new BoosterPackContents { IsHero = false, Id = "248" });
            contents.Add(new BoosterPackContents { IsHero = false, Id = "243" });
            return new UnopenedBoosterPack { PackTypeId = "TutorialPack", Contents = contents };
        }

        /// <summary>
        /// Mirrors the tier-up step with its own fake reward of 7 gems, 303 silver and one fake
        /// pack. Here RewardScreenFinished moves RankUpRewards to TierUpRewards, whether the
        /// rewards screen raises it or it is raised directly.
        /// </summary>
        private void CheckForRankUpRewards()
        {
            if (DebugConfig.UseFakeRankUpRewards)
            {
                PvpRewardsService.RankUpRewards = new Rewards()
                {
                    Gems = 7,
                    Silver = 303,
                    Packs = new List<UnopenedBoosterPack>()
                    {
                        MakeFakeBoosterPack()
                    }
                };
            }
            if (HasPvpRankUpRewards())
                RewardsCoordinator.Start(PvpRewardsService.RankUpRewards, RANK_REWARDS_TITLE, RewardScreenFinished);
            else
                RewardScreenFinished();
        }

        /// <summary>
        /// Unlike the star step, any PVP mode qualifies here, casual included, as long as the
        /// service holds rank-up rewards.
        /// </summary>
        private bool HasPvpRankUpRewards()
        {
            return (DebugConfig.ForceRankedPvpRewardsMoments || MatchType.IsPvp()) && PvpRewardsService.RankUpRewards != null;
        }

        /// <summary>
        /// Marks that a ranked PVP win is still being reported, so CheckForStarRewards waits for
        /// WinGameWebResponseReceivedSignal.
        /// </summary>
        public void StartListeningForWinGameWebRequest()
        {
            IsPendingRankedPvpReporting = true;
        }

        public void StopListeningForWinGameWebRequest()
        {
            IsPendingRankedPvpReporting = false;
        }

        /// <summary>
        /// If reporting is pending, star rewards wait for the web response; otherwise rank data is
        /// read straight away.
        /// </summary>
        private void CheckForStarRewards()
        {
            if (IsPendingRankedPvpReporting)
                WinGameWebResponseReceivedSignal.AddListener(StartStarRewardsCallbackWrapper);
            else
                StartStarRewards();
        }

        /// <summary>
        /// Detaches itself, clears the pending flag and proceeds whatever requestSucceeded holds,
        /// so a failed report still lets the flow continue.
        /// </summary>
        private void StartStarRewardsCallbackWrapper(bool requestSucceeded)
        {
            WinGameWebResponseReceivedSignal.RemoveListener(StartStarRewardsCallbackWrapper);
            IsPendingRankedPvpReporting = false;
            StartStarRewards();
        }

        /// <summary>
        /// Only ranked PVP, or the debug force flag, compares the current and previous rank
        /// profiles. A rank-up updates quest progress with the new rank. Any nonzero StarsToGain
        /// shows the star screen, which later calls HandleStarRewardsScreenFinished; in every other
        /// case StarScreenFinished is raised at once.
        /// </summary>
        private void StartStarRewards()
        {
            if (DebugConfig.ForceRankedPvpRewardsMoments || (MatchType.IsPvp() && PvpModel.Mode == PvpMode.Ranked))
            {
                PvpRankProfileData currentProfileData = DataProvider.GetCurrentProfileData();
                PvpRankProfileData previousProfile = DataProvider.GetPreviousProfileData();
                StarRewardsCalculator starsCalculator = new StarRewardsCalculator(currentProfileData, previousProfile);

                if (starsCalculator.WillRankUp)
                {
                    UpdatePvpRankQuestCommand.UpdateGameOverQuestProgress(currentProfileData.CurrentRank);
                }

                if (starsCalculator.StarsToGain != 0)
                {
                    ShowStarRewardsScreenSignal.Dispatch();
                    return;
                }
            }

            HandleStarRewardsScreenFinished();
        }

        /// <summary>
        /// Public so the star rewards screen can report completion; this moves StarRewards to
        /// RankUpRewards.
        /// </summary>
        public void HandleStarRewardsScreenFinished()
        {
            FlowStateMachine.Event(GameOverFlowEvent.StarScreenFinished);
        }

        /// <summary>
        /// Hides the top HUD before showing the result screen for the side played.
        /// </summary>
        void ShowGameWonOrLostScreen(bool won)
        {
            ApplyTopHudConfigSignal.Dispatch(TopHudConfig.HiddenConfig);
            ShowGameWonLossScreenSignal.Dispatch(CurrentFlowRequest.PlayedAs, won);
        }

        /// <summary>
        /// Closes overlays, then rebuilds the machine so no state from a previous game carries
        /// over. The request is stored before the server signal is dispatched because its
        /// completion callback reads it. The server interactions run alongside the screens and are
        /// joined at WaitingForServerCallsToComplete.
        /// </summary>
        public void StartGameOverFlow(GameOverCoordinationRequest request)
        {
            CloseSettingsScreenSignal.Dispatch();
            DismissCardInspectionSignal.Dispatch();

            BuildInterstitialStateMachine();
            CurrentFlowRequest = request;
            
            RunPostGameServerInteractionsSignal.Dispatch(HandleServerInteractionsComplete);
            
            FlowStateMachine.Event(GameOverFlowEvent.GameWonLost);
        }

        /// <summary>
        /// Loads the interstitial named by match type, except after an FTUE game, then marks the
        /// request and tries to advance past the waiting state.
        /// </summary>
        private void HandleServerInteractionsComplete()
        {
            if (!CurrentFlowRequest.WasFtueGame)
            {
                HeroesDraperInterstitialCoordinator.Load(GetAppropriatePostGameInterstitialName());
            }
            CurrentFlowRequest.ServerInteractionsComplete = true;
            CheckForServerCallsCompletion();
        }

        public void GameOverScreenFinishedAnimating()
        {
            FlowStateMachine.Event(GameOverFlowEvent.GameOverScreenFinishedAnimating);
        }

        public void RewardScreenFinished()
        {
            FlowStateMachine.Event(GameOverFlowEvent.RewardScreenFinished);
        }

        public void HandleOneClickPurchaseFlowStarted()
        {
            FlowStateMachine.Event(GameOverFlowEvent.OneClickPurchaseFlowStarted);
        }

        public void HandleOneClickPurchaseFlowFinished()
        {
            FlowStateMachine.Event(GameOverFlowEvent.OneClickPurchaseFlowFinished);
        }

        /// <summary>
        /// Raises OneClickPurchaseFlowFinished, the event registered only for the
        /// OneClickPurchaseFlow state.
        /// </summary>
        public void HandlePackOpeningFinished()
        {
            FlowStateMachine.Event(GameOverFlowEvent.OneClickPurchaseFlowFinished);
        }

        /// <summary>
        /// Used when another screen opens over the interstitial; the flow then finishes when
        /// HandleExtraScreenClosed is called.
        /// </summary>
        public void HandleExtraScreenShown()
        {
            FlowStateMachine.Event(GameOverFlowEvent.ShowScreen);
        }

        public void HandleExtraScreenClosed()
        {
            FlowStateMachine.Event(GameOverFlowEvent.ScreenClosed);
        }

        /// <summary>
        /// Records the chosen action before raising the event, because the hero reward and finish
        /// steps read it later, after the holding, sound and pack steps have run.
        /// </summary>
        public void FinishGameOverFlow(GameOverFlowFinalAction finalAction)
        {
            CurrentFinalActionType = finalAction;
            FlowStateMachine.Event(GameOverFlowEvent.FinishGameOverFlowCalled);
        }

        public void SoundBanksSwapped()
        {
            FlowStateMachine.Event(GameOverFlowEvent.DoneSwappingSoundBanks);
        }

        /// <summary>
        /// Adds DebugConfig.FakeGemRewardAmount to the request's gems in place, then always starts
        /// the rewards screen; its callback moves Rewards to StarRewards.
        /// </summary>
        private void CheckForReward()
        {
            CurrentFlowRequest.GameRewards.Gems += DebugConfig.FakeGemRewardAmount;
            RewardsCoordinator.Start(CurrentFlowRequest.GameRewards, REWARDS_TITLE, RewardScreenFinished);
        }

        /// <summary>
        /// Chooses the final action from the game type and finishes the flow with it.
        /// </summary>
        public void HandleQuestRollupDone()
        {
            FinishGameOverFlow(DecidePostQuestRollupAction());
        }

        /// <summary>
        /// PVE games go on after a win and retry after a loss, casual PVP queues another PVP game,
        /// and any other case returns to HQ. For example, WasPveGame true with WonGame false gives
        /// PlayAgain.
        /// </summary>
        private GameOverFlowFinalAction DecidePostQuestRollupAction()
        {
            if (CurrentFlowRequest.WasPveGame)
                return CurrentFlowRequest.WonGame ? GameOverFlowFinalAction.NextBattle : GameOverFlowFinalAction.PlayAgain;
            
            if (PvpModel.Mode == PvpMode.Casual)
                return GameOverFlowFinalAction.StartNewPvpGame;
            
            return GameOverFlowFinalAction.ReturnToHq;
        }

        public GameOverCoordinationRequest GetRequest()
        {
            return CurrentFlowRequest;
        }

        /// <summary>
        /// PVP matches load their own interstitial; all other matches load the general post-game
        /// one.
        /// </summary>
        private string GetAppropriatePostGameInterstitialName()
        {
            return MatchType.IsPvp() ? "GameEnd_PvP" : "postGameInterstitial";
        }

        /// <summary>
        /// FTUE games skip the interstitial entirely. Otherwise ShowIfReady gets a callback that
        /// ends this step, and the click flag it receives is ignored.
        /// </summary>
        private void ShowDraperInterstitial()
        {
            if (CurrentFlowRequest.WasFtueGame)
            {
                FlowStateMachine.Event(GameOverFlowEvent.InterstitialDone);
                return;
            }

            HeroesDraperInterstitialCoordinator.ShowIfReady(HandleDraperInterstitialComplete);
        }

        private void HandleDraperInterstitialComplete(bool wasClicked)
        {
            FlowStateMachine.Event(GameOverFlowEvent.InterstitialDone);
        }

        /// <summary>
        /// The narrative shows only after a won, non-FTUE game; otherwise NarrativeComplete is
        /// raised at once, moving to the final screen.
        /// </summary>
        private void CheckForPostGameNarrative()
        {
            if (ShouldShowNarrative())
                ShowPostGameNarrative();
            else
                HandleNarrativeComplete();
        }

        private bool ShouldShowNarrative()
        {
            return CurrentFlowRequest.WonGame && !CurrentFlowRequest.WasFtueGame;
        }

        /// <summary>
        /// HandleNarrativeComplete is passed as the completion callback, so the manager resumes the
        /// flow when it is done.
        /// </summary>
        private void ShowPostGameNarrative()
        {
            ProgressionNarrativeScreenManager.ShowPostGameNarrative(GameConfig.ProgressionNode, CurrentFlowRequest.NodeConfig, HandleNarrativeComplete);
        }

        public void HandleNarrativeComplete()
        {
            FlowStateMachine.Event(GameOverFlowEvent.NarrativeComplete);
        }

        /// <summary>
        /// The holding screen's load callback raises EmptyScreenLoaded, which starts the sound bank
        /// swap.
        /// </summary>
        private void ShowPostGameHoldingTank()
        {
            ShowPostGameHoldingTankSignal.Dispatch(()=>FlowStateMachine.Event(GameOverFlowEvent.EmptyScreenLoaded));
        }

        /// <summary>
        /// The flow stays in FinalScreen until FinishGameOverFlow(finalAction) is called, either
        /// directly or through HandleQuestRollupDone.
        /// </summary>
        private void ShowPostGameFinalScreen()
        {
            ShowPostGameFinalScreenSignal.Dispatch(CurrentFlowRequest.WonGame);
        }

        /// <summary>
        /// When quest packs are pending, a one-shot listener waits for the pack opening scene to
        /// finish before advancing; otherwise the step is skipped.
        /// </summary>
        private void ShowQuestPackOpening()
        {
            if (HasQuestPacksToOpen())
            {
                PackOpeningFinishedSignal.AddOnce(HandlePacksSeen);
                InitializePackOpeningSceneFromPlayerInventorySignal.Dispatch();
            }
            else
            {
                HandlePacksSeen();
            }
        }

        /// <summary>
        /// Requires both unopened packs and at least one pack reward from completed quests;
        /// unopened packs alone do not open the scene.
        /// </summary>
        private bool HasQuestPacksToOpen()
        {
            return UnopenedPacksService.HasPacksToOpen() && GameOverQuestProgressModel.FindPackRewardsFromCompletedQuests().Count > 0;
        }

        /// <summary>
        /// Overload matching PackOpeningFinishedSignal's parameter; the config is ignored.
        /// </summary>
        private void HandlePacksSeen(PackOpeningScreenConfig packOpeningScreenConfig)
        {
            HandlePacksSeen();
        }

        private void HandlePacksSeen()
        {
            FlowStateMachine.Event(GameOverFlowEvent.QuestPackOpeningDone);
        }

        /// <summary>
        /// Checks the four hero choices in a fixed order (plants 1, zombies 1, plants 2, zombies 2)
        /// and shows only the first that applies, and only the first plant choice is marked FTUE.
        /// After dispatch the user gets the matching completion tag, and the flow waits for
        /// HeroRewardScreenShowed. If no choice is due, the step advances at once.
        /// </summary>
        private void ShowHeroRewardScreen()
        {
            HeroRewardChoiceConfig choiceConfig;
            UserTag tagToApply;

            if (FeatureUnlockUtils.ShouldShowFirstPlantUnlockChoice())
            {
                choiceConfig = HeroRewardChoiceConfigBuilder.Build(HeroRewardChoice.Plants1);
                choiceConfig.IsFTUE = true;
                tagToApply = UserTag.ChoicePlants1FtueComplete;
            }
            else if (FeatureUnlockUtils.ShouldShowFirstZombieUnlockChoice())
            {
                choiceConfig = HeroRewardChoiceConfigBuilder.Build(HeroRewardChoice.Zombies1);
                tagToApply = UserTag.ChoiceZombies1Complete;
            }
            else if (FeatureUnlockUtils.ShouldShowSecondPlantUnlockChoice())
            {
                choiceConfig = HeroRewardChoiceConfigBuilder.Build(HeroRewardChoice.Plants2);
                tagToApply = UserTag.ChoicePlants2Complete;
            }
            else if (FeatureUnlockUtils.ShouldShowSecondZombieUnlockChoice())
            {
                choiceConfig = HeroRewardChoiceConfigBuilder.Build(HeroRewardChoice.Zombies2);
                tagToApply = UserTag.ChoiceZombies2Complete;
            }
            else
            {
                HeroRewardScreenShowed();
                return;
            }

            HeroRewardChoiceUnlockedSignal.Dispatch(choiceConfig, GetNextScreenName());
            UserService.Tag(tagToApply, 1);
        }

        /// <summary>
        /// Raises ServerCallsCompleted only after the server callback has set the flag; it is
        /// called both on entering the waiting state and from that callback.
        /// </summary>
        private void CheckForServerCallsCompletion()
        {
            if (CurrentFlowRequest.ServerInteractionsComplete)
                FlowStateMachine.Event(GameOverFlowEvent.ServerCallsCompleted);
        }

        /// <summary>
        /// Maps the stored final action to the screen shown after the hero choice. NextBattle goes
        /// to the faction's progression screen, and PlayAgain does too unless the player is still
        /// in FTUE progression. Casual PVP goes to mode select, and anything else, ReturnToHq
        /// included, goes to the landing screen.
        /// </summary>
        private string GetNextScreenName()
        {
            string nextScreenName = "LandingScreen";

            switch(CurrentFinalActionType)
            {
                case GameOverFlowFinalAction.NextBattle:
                    nextScreenName = GetProgressionScreenName();
                    break;
                case GameOverFlowFinalAction.PlayAgain:
                    if (!ProgressionUtility.InFtueProgression())
                        nextScreenName = GetProgressionScreenName();
                    break;
                case GameOverFlowFinalAction.StartNewPvpGame:
                    nextScreenName = "PvpModeSelect";
                    break;
                default:
                    nextScreenName = "LandingScreen";
                    break;
            }
            return nextScreenName;
        }

        /// <summary>
        /// Picks the progression screen from the faction chosen for this game; any faction other
        /// than plants maps to the zombie screen.
        /// </summary>
        private string GetProgressionScreenName()
        {
            return GameConfig.PlayerSelectionData.Faction == FactionType.Plants ? "PlantProgression" : "ZombieProgression";
        }

        public void HeroRewardScreenShowed()
        {
            FlowStateMachine.Event(GameOverFlowEvent.HeroRewardScreenShowed);
        }

        /// <summary>
        /// Dispatches the top HUD sync signal with true, then the signal for the recorded action;
        /// an action with no case here throws NotSupportedException.
        /// </summary>
        private void FinishGameOverFlow()
        {
            KeepTopHudCountsInSyncWithInventorySignal.Dispatch(true);

            switch(CurrentFinalActionType)
            {
                case GameOverFlowFinalAction.ReturnToHq:
                    ShowPlantNarrativeMomentSignal.Dispatch();
                    break;
                case GameOverFlowFinalAction.NextBattle:
                    PlayNextBattleSignal.Dispatch();
                    break;
                case GameOverFlowFinalAction.PlayAgain:
                    PlayPveBattleAgainSignal.Dispatch();
                    break;
                case GameOverFlowFinalAction.StartNewPvpGame:
                    StartNewPvpGameSignal.Dispatch();
                    break;
                case GameOverFlowFinalAction.ShowDeckBuilderFtue:
                    // Passes the current plant FTUE progress to the deck editor tutorial.
                    ShowDeckEditorFtueSignal.Dispatch(ProgressionUtility.GetPlantFtueProgress());
                    break;
                default:
                    throw new NotSupportedException("FinishGameOverFlow was called without an action");
            }
        }
    }
}
