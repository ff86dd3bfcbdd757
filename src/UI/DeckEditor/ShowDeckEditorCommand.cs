/*
 * Fills the injected deck editor screen with the card screen config, prefab path, screen name and
 * a HUD config, then has the ScreenLoader replace the current screen, keeping it beneath when
 * KeepCurrentScreen is true.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.DeckEditor;

namespace BravoNor.UI.DeckEditor
{
    /// <summary>
    /// Shows the deck editor screen for the config, in place of the current screen.
    /// </summary>
    public class ShowDeckEditorCommand : HeroesCommand
    {
        public const string DECK_EDITOR_PREFAB_PATH = "Prefabs/UI/DeckEditor";

        [Inject] public CardScreenConfig CardScreenConfig { private get; set; }
        [Inject] public bool KeepCurrentScreen { private get; set; }
        [Inject] public ScreenLoader ScreenLoader { private get; set; }
        [Inject] public DeckEditorLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            Screen.CardScreenConfig = CardScreenConfig;
            Screen.PrefabPaths.Add(DECK_EDITOR_PREFAB_PATH);
            Screen.Name = ScreenName.DECK_EDITOR;
            // HideHudButtons picks the hidden top HUD preset; otherwise the visible one is used.
            Screen.ScreenConfig = new ScreenConfig
            {
                HudConfig = CardScreenConfig.HideHudButtons ? TopHudConfig.HiddenConfig : TopHudConfig.VisibleConfig
            };
            if (KeepCurrentScreen)
            {
                ScreenLoader.ReplaceScreenAndMaintainAsync(Screen);
            }
            else
            {
                ScreenLoader.ReplaceScreenAsync(Screen);
            }
        }
    }
}
