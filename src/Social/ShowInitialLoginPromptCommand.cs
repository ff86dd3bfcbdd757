using System;
using BravoNor.Common;
using strange.extensions.command.impl;

namespace BravoNor.Social
{
    /// <summary>
    /// Overlays the first-launch prompt to log in to an account or just play.
    /// </summary>
    public class ShowInitialLoginPromptCommand : Command
    {
        [Inject]
        public Action OnPlay { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreenWithContext Screen { private get; set; }

        public override void Execute()
        {
            Screen.Name = "InitialLoginPrompt";
            Screen.PrefabPaths.Add("Social/Prefabs/InitialLoginPrompt");
            Screen.Context = OnPlay;
            ScreenLoader.OverlayScreenAsync(Screen);
        }
    }
}
