/*
 * Declares a parameterless signal and a command that configures the "GameOverPackRewards" screen
 * and hands it to ScreenLoader.ReplaceScreenAsync. Execute runs SetScreenParameters first, because
 * the loader receives the screen object as it stands at the call.
 */
using BravoNor.Application;
using BravoNor.Utilities;
using BravoNor.Common;
using BravoNor.UI;
using strange.extensions.signal.impl;



namespace BravoNor.GameOver
{
    public class ShowRewardedPacksSignal : Signal
    {
    }

    public class ShowRewardedPacksCommand : HeroesCommand
    {
        /// <summary>
        /// Public constant, so the prefab path can be referenced from outside this command.
        /// </summary>
        public const string GAME_OVER_PACK_REWARDS_PREFAB_PATH = "Prefabs/UI/GameOverPackRewardsScreen";

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        public override void Execute()
        {
            SetScreenParameters();

            ScreenLoader.ReplaceScreenAsync(Screen);
        }


        private void SetScreenParameters()
        {
            Screen.Name = "GameOverPackRewards";

            Screen.PrefabPaths.Add(GAME_OVER_PACK_REWARDS_PREFAB_PATH);
            // Unlike the silver and gem reward screens, this HUD also sets ShowChatIcon false;
            // counts stay visible and interaction is disallowed.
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
        }
    }
}
