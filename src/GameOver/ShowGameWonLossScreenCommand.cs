/*
 * Overlays the won or lost screen. The injected screen gets a name chosen by Won, the single
 * result prefab and a config that hides the top HUD, and is then loaded asynchronously over the
 * current screen.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;

namespace BravoNor.GameOver
{
    /// <summary>
    /// Shows the match result over the board.
    /// </summary>
    public class ShowGameWonLossScreenCommand : HeroesCommand
    {
        public const string PREFAB_PATH = "Prefabs/UI/GameWonLossScreen";

        [Inject]
        public bool Won { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            // The screen name depends on Won alone.
            Screen.Name = Won ? ScreenName.PVE_YOU_WON : ScreenName.PVE_YOU_LOST;
            Screen.PrefabPaths.Add(PREFAB_PATH);
            Screen.ScreenConfig = new ScreenConfig { HudConfig = TopHudConfig.HiddenConfig };
            ScreenLoader.OverlayScreenAsync(Screen);
        }
    }
}
