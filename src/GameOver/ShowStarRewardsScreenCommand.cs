/*
 * Declares a parameterless signal and a command that configures the "StarRewards" screen, with the
 * chat icon hidden, counts shown, interaction disallowed and a fade, then passes it to
 * ScreenLoader.ReplaceScreenAsync.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    public class ShowStarRewardsScreenSignal : Signal
    {
    }

    public class ShowStarRewardsScreenCommand : HeroesCommand
    {
        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public StarRewardsScreenVisible StarRewardsScreenVisible { private get; set; }

        public override void Execute()
        {
            // The injected StarRewardsScreenVisible instance itself becomes the screen's
            // OnVisibleSignal, so whatever dispatches OnVisibleSignal reaches that signal's
            // listeners.
            Screen.OnVisibleSignal = StarRewardsScreenVisible;
            Screen.Name = "StarRewards";

            Screen.PrefabPaths.Add("Prefabs/UI/StarRewardsScreen");
            Screen.ScreenConfig = new ScreenConfig
                {
                    HudConfig = new TopHudConfig
                    {
                        ShowChatIcon = false,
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
