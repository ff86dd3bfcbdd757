/*
 * Names the injected screen, adds the bootstrap prefab path and overlays it as a blocking screen
 * through ScreenLoader.
 */
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.Identity
{
    public class ShowOnlineRequiredForIdentityScreenCommand : HeroesCommand
    {
        [Inject] public ScreenLoader ScreenLoader { get; set; }

        [Inject] public PrefabListLoadableScreen Screen { get; set; }

        public override void Execute()
        {
            Screen.Name = "OnlineRequiredForIdentity";
            Screen.PrefabPaths.Add("Bootstrap/OnlineRequiredForIdentity");

            ScreenLoader.OverlayScreenBlocking(Screen);
        }
    }
}
