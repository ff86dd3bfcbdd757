/*
 * Names the injected screen, adds one prefab path to it and overlays it as a blocking screen.
 * Because the path is appended to PrefabPaths, any paths already in the list stay there.
 */
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.Identity
{
    public class ShowOnlineRequiredForIdentityReconciliationCommand : HeroesCommand
    {
        [Inject] public ScreenLoader ScreenLoader { get; set; }

        [Inject] public PrefabListLoadableScreen Screen { get; set; }

        public override void Execute()
        {
            Screen.Name = "OnlineRequiredForIdentityReconciliation";
            Screen.PrefabPaths.Add("Social/Prefabs/OnlineRequiredForIdentityReconciliation");

            ScreenLoader.OverlayScreenBlocking(Screen);
        }
    }
}
