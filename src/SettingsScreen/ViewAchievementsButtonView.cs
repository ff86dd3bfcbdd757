/*
 * Achievements button that hides itself on enable if the achievement manager reports no
 * authenticated user. When pressed, it opens the achievement UI.
 */
namespace BravoNor.SettingsScreen
{
    using strange.extensions.mediation.impl;
    using UI;

    public class ViewAchievementsButtonView : View
    {
        [Inject]
        public BravoNor.Common.AchievementManager AchievementManager { get; set; }

        private void OnEnable()
        {
            // Start is called so the view gets injected before AchievementManager is used.
            Start();
            if (!AchievementManager.VerifyUserAuthenticated())
            {
                gameObject.SetActive(false);
            }
        }

        public void HandleButtonPress()
        {
            AchievementManager.ShowAchievementUi();
        }
    }
}
