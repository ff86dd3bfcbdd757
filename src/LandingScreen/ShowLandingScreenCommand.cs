using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Social;
using BravoNor.UI;

namespace BravoNor.LandingScreen
{
    /// <summary>
    /// Clears every screen and shows the landing screen with the full top HUD over it.
    /// </summary>
    public class ShowLandingScreenCommand : HeroesCommand
    {
        public const string PREFAB_PATH = "Prefabs/UI/LandingScreen";

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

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
        }
    }
}
