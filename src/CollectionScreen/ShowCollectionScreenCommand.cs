/*
 * Marks an injected loadable screen as the collection screen, gives it the collection prefab and a
 * config with the top HUD visible, then asks the screen loader to swap it in asynchronously.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;

namespace BravoNor.CollectionScreen
{
    /// <summary>
    /// Shows the card collection in place of the current screen.
    /// </summary>
    public class ShowCollectionScreenCommand : HeroesCommand
    {
        public const string PREFAB_PATH = "Prefabs/UI/CollectionScreen";

        [Inject] public ScreenLoader ScreenLoader { private get; set; }
        [Inject] public PrefabListLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            Screen.Name = ScreenName.COLLECTION_SCREEN;
            // Adds to the screen's prefab list rather than replacing it.
            Screen.PrefabPaths.Add(PREFAB_PATH);
            Screen.ScreenConfig = new ScreenConfig
            {
                HudConfig = TopHudConfig.VisibleConfig
            };
            ScreenLoader.ReplaceScreenAsync(Screen);
        }
    }
}
