/*
 * Fills the injected loadable screen with the injected config, the overlay prefab path and the
 * screen name, then overlays it. The loadable screen hands the config to the view once the prefab
 * is instantiated.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;

namespace BravoNor.CardInspection
{
    /// <summary>
    /// Overlays the card inspection screen, faded, with the top HUD hidden.
    /// </summary>
    public class ShowCardInspectionOverlayCommand : HeroesCommand
    {
        /// <summary>
        /// The mediator pops the overlay by this name, so the two must match.
        /// </summary>
        public const string SCREEN_NAME = "CardInspectionOverlay";
        public const string PREFAB_PATH = "Prefabs/UI/CardInspectionOverlay";

        [Inject] public CardInspectionOverlayConfig Config { private get; set; }
        [Inject] public ScreenLoader ScreenLoader { private get; set; }
        [Inject] public CardInspectionOverlayLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            Screen.Config = Config;
            Screen.PrefabPaths.Add(PREFAB_PATH);
            Screen.Name = SCREEN_NAME;
            Screen.ScreenConfig = new ScreenConfig
            {
                UseFade = true,
                HudConfig = TopHudConfig.HiddenConfig
            };
            // Returns before the overlay is loaded and shown.
            ScreenLoader.OverlayScreenAsync(Screen);
        }
    }
}
