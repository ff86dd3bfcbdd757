/*
 * Fills the injected screen request with the EmptyOverlay name, its prefab and a fade. The loader
 * then replaces the current screen with it instead of overlaying it. The prefab path is appended
 * to any paths the request already holds.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.UI;

namespace BravoNor.Quests
{
    public class ShowEmptyOverlayCommand : HeroesCommand
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            this.Screen.Name = "EmptyOverlay";
            this.Screen.ScreenConfig = new ScreenConfig
            {
                UseFade = true
            };
            this.Screen.PrefabPaths.Add("Prefabs/UI/EmptyOverlay");
            ScreenLoader.ReplaceScreenAsync(this.Screen);
        }
    }
}
