/*
 * Wires the reward view's collect button to the rewards flow. A click asks the view to count the
 * HUD currency up by RewardAmt, but only if the view has a signal for that, and then tells
 * RewardsCoordinator to show its next screen.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.GameOver
{
    /// <summary>
    /// Collecting the reward counts it up in the HUD and moves the rewards flow on, once.
    /// </summary>
    public class GameOverRewardsViewMediator : Mediator
    {
        [Inject]
        public GameOverRewardsView View { private get; set; }

        [Inject]
        public RewardsCoordinator RewardsCoordinator { private get; set; }

        public override void OnRegister()
        {
            View.CollectButton.onClick.AddListener(HandleCollect);
        }

        public override void OnRemove()
        {
            View.CollectButton.onClick.RemoveListener(HandleCollect);
        }

        private void HandleCollect()
        {
            // The listener is removed before anything else, so a second click does nothing and
            // cannot move the coordinator past a screen.
            View.CollectButton.onClick.RemoveListener(HandleCollect);
            if (View.AnimateIncreaseSignal != null)
            {
                View.AnimateIncreaseSignal.Dispatch(View.RewardAmt);
            }
            RewardsCoordinator.HandleRewardsCollected();
        }
    }
}
