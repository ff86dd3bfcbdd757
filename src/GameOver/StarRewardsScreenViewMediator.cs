/*
 * Waits for StarRewardsScreenVisible before animating, so the count starts only once the screen
 * can be seen. It then localizes the three message templates, builds a StarRewardsCalculator from
 * the current and previous profile data, and hands it to the view. Only the first dismissal is
 * reported to GameOverFlowCoordinator.
 */
using BravoNor.Common;
using BravoNor.PVP;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;

namespace BravoNor.GameOver
{
    /// <summary>
    /// Once the screen is visible, counts the stars between the standing before the match and
    /// now; dismissing it moves the game over flow on.
    /// </summary>
    public class StarRewardsScreenViewMediator : Mediator
    {
        public const string GAINED_KEY = "PVP_STARS_GAINED";
        public const string LOST_KEY = "PVP_STARS_LOST";
        public const string REACHED_TIER_KEY = "PVP_TIER_REACHED";

        [Inject]
        public StarRewardsScreenView View { private get; set; }

        [Inject]
        public StarRewardsScreenVisible StarRewardsScreenVisible { private get; set; }

        [Inject]
        public PvpRankViewDataProvider DataProvider { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        public override void OnRegister()
        {
            StarRewardsScreenVisible.AddListener(HandleScreenVisible);
            View.DismissButtonSignal.AddListener(HandleDismissed);
        }

        public override void OnRemove()
        {
            StarRewardsScreenVisible.RemoveListener(HandleScreenVisible);
            View.DismissButtonSignal.RemoveListener(HandleDismissed);
        }

        private void HandleScreenVisible()
        {
            // The templates are set before the animation call, which picks one of them
            // immediately.
            View.SetTemplateText(LocalizationMapper.TranslateString(GAINED_KEY), LocalizationMapper.TranslateString(LOST_KEY),
                LocalizationMapper.TranslateString(REACHED_TIER_KEY));
            // The calculator takes the current profile data first and the previous data second.
            View.AnimateRankUpSequence(new StarRewardsCalculator(DataProvider.GetCurrentProfileData(), DataProvider.GetPreviousProfileData()));
        }

        private void HandleDismissed()
        {
            // Unsubscribing before reporting means only the first dismissal moves the flow on.
            View.DismissButtonSignal.RemoveListener(HandleDismissed);
            GameOverFlowCoordinator.HandleStarRewardsScreenFinished();
        }
    }
}
