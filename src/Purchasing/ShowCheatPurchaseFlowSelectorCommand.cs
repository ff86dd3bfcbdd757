/*
 * Shows the cheat purchase-flow selector by adding its prefab path to the injected screen and
 * overlaying that screen through OverlayScreenAsync.
 */
using BravoNor.Common;
using BravoNor.Application;

namespace BravoNor.Purchasing
{
    public class ShowCheatPurchaseFlowSelectorCommand : HeroesCommand
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }
        
        public override void Execute()
        {
            Screen.PrefabPaths.Add("Prefabs/UI/Store/CheatPurchaseFlowSelector");
            ScreenLoader.OverlayScreenAsync(Screen);
        }
    }
}
