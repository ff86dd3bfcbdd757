/*
 * Opens the PvP mode select screen: names the injected screen, adds its prefab, asks for the top
 * HUD to be visible and has the screen loader replace the current screen.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;

namespace BravoNor.PVP
{
    /// <summary>
    /// Shows the PvP screen, replacing the current one.
    /// </summary>
    public class ShowPvpModeSelectCommand : HeroesCommand
    {
        public const string PREFAB_PATH = "Prefabs/UI/PvpModeSelect";

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            Screen.Name = ScreenName.PVP_MODE_SELECT;
            Screen.PrefabPaths.Add(PREFAB_PATH);
            Screen.ScreenConfig = new ScreenConfig { HudConfig = TopHudConfig.VisibleConfig };
            // Asynchronous; Execute returns before the screen is loaded.
            ScreenLoader.ReplaceScreenAsync(Screen);
        }
    }
}
