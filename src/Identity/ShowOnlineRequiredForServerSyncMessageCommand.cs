using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.Identity
{
    /// <summary>
    /// Puts the online-required server sync prefab over the current screen as a blocking overlay.
    /// </summary>
    public class ShowOnlineRequiredForServerSyncMessageCommand : HeroesCommand
    {
        public const string SCREEN_NAME = "OnlineRequiredForServerSync";

        [Inject] public ScreenLoader ScreenLoader { get; set; }

        [Inject] public PrefabListLoadableScreen Screen { get; set; }

        public override void Execute()
        {
            Screen.Name = SCREEN_NAME;
            Screen.PrefabPaths.Add("Bootstrap/OnlineRequiredForServerSync");

            ScreenLoader.OverlayScreenBlocking(Screen);
        }
    }
}
