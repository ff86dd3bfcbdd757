using BravoNor.Common;
using strange.extensions.command.impl;

namespace BravoNor.Social
{
    /// <summary>
    /// Overlays the screen for challenging a player by persona id.
    /// </summary>
    public class ShowManualChallengeScreenCommand : Command
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        public override void Execute()
        {
            Screen.Name = "ManualChallenge";
            Screen.PrefabPaths.Add("Social/Prefabs/ManualChallenge");
            ScreenLoader.OverlayScreenAsync(Screen);
        }
    }
}
