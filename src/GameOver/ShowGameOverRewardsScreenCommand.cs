/*
 * Command that fills the injected RewardsLoadableScreen with the silver amount, a title translated
 * from TitleLocKey and the silver increase signal, then passes it to
 * ScreenLoader.ReplaceScreenAsync. The screen's PrefabInstantiated hook copies these values into
 * the GameOverRewardsView it finds on the instantiated prefab.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Progression;
using BravoNor.UI;
using BravoNor.Utilities;

namespace BravoNor.GameOver
{
    public class ShowGameOverRewardsScreenCommand : HeroesCommand
    {
        [Inject]
        public Rewards Rewards { private get; set; }

        [Inject]
        public string TitleLocKey { private get; set; }

        [Inject]
        public RewardsLoadableScreen Screen { private get; set; }
        
        [Inject]
        public BravoNor.Common.ScreenLoader ScreenLoader { private get; set; }
        
        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public AnimateSilverIncreaseSignal AnimateSilverIncreaseSignal { private get; set; }

        public override void Execute()
        {
            Screen.RewardAmt = Rewards.Silver;
            // TitleLocKey is a localization key, not display text, so it is translated here before
            // the screen is built.
            Screen.RewardsTitle = LocalizationMapper.TranslateString(TitleLocKey);
            // Assigned to the screen's Signal<int> field, so the instantiated view gets the silver
            // variant of the increase signal.
            Screen.AnimateIncreaseSignal = AnimateSilverIncreaseSignal;

            Screen.Name = "GameOverRewards";
            Screen.PrefabPaths.Add("Prefabs/UI/GameOverRewardsScreen");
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
