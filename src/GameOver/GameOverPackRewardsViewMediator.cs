/*
 * Connects the pack rewards view to RewardsCoordinator: a continue tap plays the outro, and the
 * outro's completion tells the coordinator the packs have been shown.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.GameOver
{
    public class GameOverPackRewardsViewMediator : Mediator
    {
        [Inject]
        public GameOverPackRewardsView View { private get; set; }

        [Inject]
        public RewardsCoordinator Coordinator { private get; set; }

        public override void OnRegister()
        {
            View.ContinueTappedSignal.AddListener(HandleContinueTapped);
            View.CompleteSignal.AddListener(HandleViewComplete);
        }

        public override void OnRemove()
        {
            View.ContinueTappedSignal.RemoveListener(HandleContinueTapped);
            View.CompleteSignal.RemoveListener(HandleViewComplete);
        }

        /// <summary>
        /// Each handler unhooks itself first, so repeated taps start the outro once and completion
        /// is reported once.
        /// </summary>
        private void HandleContinueTapped()
        {
            View.ContinueTappedSignal.RemoveListener(HandleContinueTapped);
            View.PlayOuttro();
        }

        private void HandleViewComplete()
        {
            View.CompleteSignal.RemoveListener(HandleViewComplete);
            Coordinator.HandleShowingPacksComplete();
        }
    }
}
