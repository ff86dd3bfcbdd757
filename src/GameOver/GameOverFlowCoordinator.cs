using BravoNor.Core.Utilities;

namespace BravoNor.GameOver
{
    /// <summary>
    /// Drives the end-of-match screens. Each Handle or Finished call reports one step done, so the
    /// coordinator can move to the next state.
    /// </summary>
    public interface GameOverFlowCoordinator
    {
        /// <summary>
        /// Starts up the game over flow.
        /// </summary>
        void StartGameOverFlow(GameOverCoordinationRequest request);

        /// <summary>
        /// The game over screen has finished animating in.
        /// </summary>
        void GameOverScreenFinishedAnimating();

        /// <summary>
        /// The reward flow has finished.
        /// </summary>
        void RewardScreenFinished();

        /// <summary>
        /// Start listening for the win game web request.
        /// </summary>
        void StartListeningForWinGameWebRequest();

        /// <summary>
        /// Stop listening for the win game web request.
        /// </summary>
        void StopListeningForWinGameWebRequest();

        /// <summary>
        /// The star rewards screens have finished.
        /// </summary>
        void HandleStarRewardsScreenFinished();

        /// <summary>
        /// The one click purchase flow has started.
        /// </summary>
        void HandleOneClickPurchaseFlowStarted();

        /// <summary>
        /// The one click purchase flow has finished.
        /// </summary>
        void HandleOneClickPurchaseFlowFinished();

        /// <summary>
        /// Handle that the pack opening for any locally opened packs has concluded
        /// </summary>
        void HandlePackOpeningFinished();

        /// <summary>
        /// Handle that an extra screen has been shown
        /// </summary>
        void HandleExtraScreenShown();

        /// <summary>
        /// Retrieve the details of this game
        /// </summary>
        GameOverCoordinationRequest GetRequest();

        void HeroRewardScreenShowed();

        void HandleExtraScreenClosed();

        void HandleQuestRollupDone();

        /// <summary>
        /// The final action chooses where the player goes after the flow; None leaves no follow-up.
        /// </summary>
        void FinishGameOverFlow(GameOverFlowFinalAction finalAction);

        void SoundBanksSwapped();
    }

    /// <summary>
    /// Inputs to the game-over state machine, one for each notification on the coordinator.
    /// </summary>
    public enum GameOverFlowEvent
    {
        GameOverScreenFinishedAnimating,
        RewardScreenFinished,
        InterstitialDone,
        OneClickPurchaseFlowStarted,
        OneClickPurchaseFlowFinished,
        FinishGameOverFlowCalled,
        EmptyScreenLoaded,
        StartSwappingSoundBanks,
        DoneSwappingSoundBanks,
        FeatureUnlockToastShowed,
        HeroRewardScreenShowed,
        NarrativeComplete,
        ShowScreen,
        ScreenClosed, 
        QuestRollupDone,
        GameWonLost,
        StarScreenFinished,
        QuestPackOpeningDone,
        ServerCallsCompleted
    }

    /// <summary>
    /// None is the default value of this enum.
    /// </summary>
    public enum GameOverFlowFinalAction
    {
        None,
        NextBattle,
        ReturnToHq,
        PlayAgain,
        StartNewPvpGame,
        ShowDeckBuilderFtue
    }
    
    /// <summary>
    /// States of the game-over flow. AllDone is the terminal state.
    /// </summary>
    public enum GameOverFlowState
    {
        GamePlayed,
        GameOverScreenWonLost,
        Rewards,
        StarRewards,
        RankUpRewards,
        TierUpRewards,
        PostGameNarrative,
        FinalScreen,
        LoadingEmptyScreen,
        SwappingSoundBanks,
        ShowingHeroRewardScreen,
        QuestPackOpening,
        WaitingForServerCallsToComplete,
        DraperInterstitial,
        OneClickPurchaseFlow,
        ScreenShown,
        AllDone
    }
}
