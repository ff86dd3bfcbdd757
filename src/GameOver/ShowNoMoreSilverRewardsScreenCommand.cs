/*
 * Declares a parameterless signal and a command that sets up the "EarnedAllSilver" screen from one
 * prefab and hands it to ScreenLoader.ReplaceScreenAsync; the command needs nothing beyond the
 * loader and the screen instance.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;
using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    public class ShowNoMoreSilverRewardsScreenSignal : Signal
    {
    }

    public class ShowNoMoreSilverRewardsScreenCommand : HeroesCommand
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            Screen.PrefabPaths.Add("Prefabs/UI/EarnedAllSilverScreen");

            Screen.Name = "EarnedAllSilver";
            // Same HUD setup as the reward screens: silver and gem counts visible, interaction
            // disallowed, with a fade.
            Screen.ScreenConfig = new ScreenConfig
                {
                    HudConfig = new TopHudConfig
                    {
                        ShowSilverCount = true,
                        ShowGemCount = true,
                        DisallowInteraction = true
                    },
                    UseFade = true
                };

            ScreenLoader.ReplaceScreenAsync(Screen);
        }
    }
}
