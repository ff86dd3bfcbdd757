/*
 * Command that configures the injected SingleCardRewardLoadableScreen with the card id, a
 * translated title and its prefab, then passes it to ScreenLoader.ReplaceScreenAsync.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;
using BravoNor.Utilities;

namespace BravoNor.GameOver
{
    public class ShowSingleCardRewardScreenCommand : HeroesCommand
    {
        [Inject]
        public int CardId { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public SingleCardRewardLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            Screen.CardId = CardId;
            Screen.Title = TitleForType();
            Screen.Name = "SingleCardRewardScreen";
            Screen.PrefabPaths.Add("Prefabs/UI/SingleCardRewardScreen");
            // Only a fade is configured; HudConfig is left at its ScreenConfig default.
            Screen.ScreenConfig = new ScreenConfig { UseFade = true };

            ScreenLoader.ReplaceScreenAsync(Screen);
        }

        /// <summary>
        /// Returns the same translated win title on every call; the card id plays no part.
        /// </summary>
        private string TitleForType()
        {
            return LocalizationMapper.TranslateString("GAMEOVER_REWARD_TITLE_FOR_WIN");
        }
    }
}
