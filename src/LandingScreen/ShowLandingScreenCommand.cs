using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Social;
using BravoNor.Store;
using BravoNor.UI;

namespace BravoNor.LandingScreen
{
    /// <summary>
    /// Clears every screen and shows the landing screen with the full top HUD over it; once it is
    /// shown, the store tutorial overlays it when the player is due to see it.
    /// </summary>
    public class ShowLandingScreenCommand : HeroesCommand
    {
        public const string PREFAB_PATH = "Prefabs/UI/LandingScreen";

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        [Inject]
        public StoreTutorialModel StoreTutorialModel { private get; set; }

        [Inject]
        public StoreTutorialScreenManager StoreTutorialScreenManager { private get; set; }

        public override void Execute()
        {
            Screen.Name = ScreenName.LANDING_SCREEN;
            Screen.PrefabPaths.Add(PREFAB_PATH);
            Screen.ScreenConfig = new ScreenConfig
            {
                HudConfig = TopHudConfig.VisibleConfig,
                Presence = HeroesPresenceKey.LandingScreen
            };
            ScreenLoader.PopAllAndShow(Screen);
            if (StoreTutorialModel.ShouldShowLandingScreenStoreTutorial())
            {
                ScreenLoader.OnTransitionCompleteSignal.AddOnce(StoreTutorialScreenManager.ShowLandingScreenTutorial);
            }
        }
    }
}
