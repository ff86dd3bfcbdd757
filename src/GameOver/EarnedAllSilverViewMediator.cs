/*
 * Adds the continue listener on registration and removes it on removal.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.GameOver
{
    /// <summary>
    /// Continuing moves the rewards flow past the explanation, once.
    /// </summary>
    public class EarnedAllSilverViewMediator : Mediator
    {
        [Inject]
        public EarnedAllSilverView View { private get; set; }

        [Inject]
        public RewardsCoordinator RewardsCoordinator { private get; set; }

        public override void OnRegister()
        {
            View.ContinueButton.onClick.AddListener(HandleContinue);
        }

        public override void OnRemove()
        {
            // Removing a listener that HandleContinue has already removed does nothing on a
            // UnityEvent, so this is harmless after a click.
            View.ContinueButton.onClick.RemoveListener(HandleContinue);
        }

        private void HandleContinue()
        {
            // The listener is removed before the coordinator is told, so extra clicks do nothing.
            // The coordinator is notified at most once per registration.
            View.ContinueButton.onClick.RemoveListener(HandleContinue);
            RewardsCoordinator.HandleNoMoreSilverExplanationFinished();
        }
    }
}
