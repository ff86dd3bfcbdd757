/*
 * A command that configures the injected hero selection screen with its prefab, fade, hidden top
 * HUD, name and faction. It then overlays that screen without waiting.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.UI
{
    public class ShowSelectHeroForNewDeckScreenCommand : HeroesCommand
    {
        [Inject] public FactionType FactionType { private get; set; }
        [Inject] public ScreenLoader ScreenLoader { private get; set; }
        [Inject] public SelectHeroForNewDeckLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            // This adds to the screen's path list and does not replace it; the loader instantiates
            // each listed prefab.
            Screen.PrefabPaths.Add("Prefabs/UI/SelectHeroForNewDeckScreen");
            Screen.ScreenConfig.UseFade = true;
            Screen.ScreenConfig.HudConfig = TopHudConfig.HiddenConfig;
            Screen.Name = "SelectHeroForNewDeck";
            // The faction from the signal goes onto the screen, which passes it to the view after
            // instantiation.
            Screen.FactionType = FactionType;
            ScreenLoader.OverlayScreenAsync(Screen);
        }
    }
}
