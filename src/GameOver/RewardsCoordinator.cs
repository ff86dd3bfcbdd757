/*
 * Runs a small state machine over RewardsFlowState. Start stores the rewards, the title key and
 * the callback, resets State to Unstarted and advances. ShowNextScreen steps State forward past
 * every state whose screen has nothing to show, then dispatches the signal for the state it lands
 * on. Only the three Handle calls advance the flow after Start, and each call moves it exactly one
 * screen on. Calling Start again with new rewards begins a fresh flow.
 */
using System;

namespace BravoNor.GameOver
{
    /// <summary>
    /// Shows a set of rewards one screen at a time, in the order of RewardsFlowState, skipping the
    /// screens with nothing to show: the explanation that no more silver can be earned, silver, gems,
    /// packs, then the single card. Each screen reports back with its Handle call; when none is left
    /// the flow is Finished and its callback runs.
    /// </summary>
    public class RewardsCoordinator
    {
        [Inject]
        public ShowNoMoreSilverRewardsScreenSignal ShowNoMoreSilverRewardsScreenSignal { private get; set; }

        [Inject]
        public ShowGameOverRewardsScreenSignal ShowGameOverRewardsScreenSignal { private get; set; }

        [Inject]
        public ShowGameOverRewardsPremiumScreenSignal ShowGameOverRewardsPremiumScreenSignal { private get; set; }

        [Inject]
        public ShowRewardedPacksSignal ShowRewardedPacksSignal { private get; set; }

        [Inject]
        public ShowSingleCardRewardSignal ShowSingleCardRewardSignal { private get; set; }

        private Rewards Rewards;
        private string TitleLocKey;
        private Action OnFinished;

        /// <summary>
        /// State++ adds one to the enum's value, so screens appear in the order of
        /// RewardsFlowState's values. The loop stops only on a state with content or on Finished,
        /// so Finished must lie above every screen state.
        /// </summary>
        private RewardsFlowState State;

        public virtual void Start(Rewards rewards, string titleLocKey, Action onFinished)
        {
            Rewards = rewards;
            TitleLocKey = titleLocKey;
            OnFinished = onFinished;
            // Resetting here lets the same coordinator run a new set of rewards after an earlier
            // flow has ended.
            State = RewardsFlowState.Unstarted;
            ShowNextScreen();
        }

        public virtual void HandleNoMoreSilverExplanationFinished()
        {
            ShowNextScreen();
        }

        /// <summary>
        /// The Handle methods do not check which screen is calling, so an extra call skips the
        /// following screen.
        /// </summary>
        public virtual void HandleRewardsCollected()
        {
            ShowNextScreen();
        }

        public virtual void HandleShowingPacksComplete()
        {
            ShowNextScreen();
        }

        private void ShowNextScreen()
        {
            // The do-while always steps at least once, so a screen's handler never shows that same
            // screen again. For example, with only gems and a card: Unstarted moves past
            // NoMoreSilverRewards (MaxSilverAcquired is false) and SilverRewards (no silver), then
            // stops on GemRewards. The next call skips PackRewards and lands on SingleCardRewards.
            do
            {
                State++;
            }
            while (State != RewardsFlowState.Finished && !HasScreen(State));

            switch (State)
            {
                case RewardsFlowState.NoMoreSilverRewards:
                    ShowNoMoreSilverRewardsScreenSignal.Dispatch();
                    break;
                case RewardsFlowState.SilverRewards:
                    ShowGameOverRewardsScreenSignal.Dispatch(Rewards, TitleLocKey);
                    break;
                case RewardsFlowState.GemRewards:
                    ShowGameOverRewardsPremiumScreenSignal.Dispatch(Rewards, TitleLocKey);
                    break;
                case RewardsFlowState.PackRewards:
                    ShowRewardedPacksSignal.Dispatch();
                    break;
                case RewardsFlowState.SingleCardRewards:
                    ShowSingleCardRewardSignal.Dispatch(Rewards.CardId);
                    break;
                // This is reached only at Finished. Elsewhere the loop stops only where HasScreen
                // returned true, and HasScreen's cases limit that to the five screen states.
                default:
                    OnFinished();
                    break;
            }
        }

        private bool HasScreen(RewardsFlowState state)
        {
            switch (state)
            {
                case RewardsFlowState.NoMoreSilverRewards:
                    // The explanation shows whenever the player is at the silver cap, whether or
                    // not this set of rewards holds any silver.
                    return Rewards.MaxSilverAcquired;
                case RewardsFlowState.SilverRewards:
                    return Rewards.HasSilver();
                case RewardsFlowState.GemRewards:
                    return Rewards.HasGems();
                case RewardsFlowState.PackRewards:
                    return Rewards.HasPacks();
                case RewardsFlowState.SingleCardRewards:
                    return Rewards.HasSingleCard();
                default:
                    return false;
            }
        }
    }
}
