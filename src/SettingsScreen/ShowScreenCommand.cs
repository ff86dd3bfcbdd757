/*
 * Command that overlays a screen built from one prefab path. It names the screen after the last
 * segment of the path and turns on fading. It relays the screen's own visibility signal to
 * ScreenIsVisibleSignal so that waiting buttons are enabled again.
 */
namespace BravoNor.SettingsScreen
{
    using System;
    using Application;
    using Common;
    using strange.extensions.signal.impl;
    using UI;

    public class ShowScreenCommand : HeroesCommand
    {
        [Inject]
        public ScreenLoader ScreenLoader { get; set; }
        
        [Inject]
        public String PrefabLocation { get; set; }

        [Inject]
        public ScreenIsVisibleSignal ScreenIsVisibleSignal { get; set; }
        
        [Inject]
        public PrefabListLoadableScreen Screen { get; set; }

        public override void Execute()
        {
            Screen.PrefabPaths.Add(PrefabLocation);
            // Example: "UI/Screens/Credits" gives "Credits". A path with no slash gives the whole
            // string, because LastIndexOf returns -1 and the substring starts at 0.
            Screen.Name = PrefabLocation.Substring(PrefabLocation.LastIndexOf("/", StringComparison.Ordinal) + 1);
            // A new signal is made on each execution, so HandleOnVisible is the only listener on
            // it.
            Screen.OnVisibleSignal = new Signal();
            Screen.OnVisibleSignal.AddListener(HandleOnVisible);
            Screen.ScreenConfig = new ScreenConfig
            {
                UseFade = true
            };
            ScreenLoader.OverlayScreenAsync(Screen);
        }

        private void HandleOnVisible()
        {
            ScreenIsVisibleSignal.Dispatch();
        }
    }
}
