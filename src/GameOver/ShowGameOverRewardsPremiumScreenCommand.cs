/*
 * Command that fills the injected RewardsLoadableScreen with the gem amount from Rewards, a title
 * translated from TitleLocKey and the gem increase signal, then hands it to
 * ScreenLoader.ReplaceScreenAsync. All inputs arrive through property injection, and Execute sets
 * every screen field before the loader call, because the loader receives the screen as it stands
 * at that moment.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Progression;
using BravoNor.UI;
using BravoNor.Utilities;

namespace BravoNor.GameOver
{
    public class ShowGameOverRewardsPremiumScreenCommand : HeroesCommand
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
        public AnimateGemIncreaseSignal AnimateGemIncreaseSignal { private get; set; }

        public override void Execute()
        {
            // Gems, paired with AnimateGemIncreaseSignal below, is what separates this command
            // from the silver one, which reads Rewards.Silver instead.
            Screen.RewardAmt = Rewards.Gems;
            Screen.RewardsTitle = LocalizationMapper.TranslateString(TitleLocKey);
            Screen.AnimateIncreaseSignal = AnimateGemIncreaseSignal;

            Screen.Name = "GameOverRewards";
            // Both reward commands use the screen name "GameOverRewards" and differ only in this
            // prefab path, the amount and the signal.
            Screen.PrefabPaths.Add("Prefabs/UI/GameOverRewardsPremiumScreen");
            // The HUD shows silver and gem counts but disallows interaction, and the screen uses a
            // fade.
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
