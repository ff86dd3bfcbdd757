/*
 * Starts the landing-screen store tutorial. It overrides the top HUD to show only the gem and
 * silver counts with interaction blocked, and disables input on the current top screen. It then
 * fills the shared injected PrefabListLoadableScreen with the two tutorial prefabs and overlays it
 * asynchronously. When the screen loader next reports a finished transition, the injected start
 * signal is dispatched once.
 */
using BravoNor.Common;
using BravoNor.UI;

namespace BravoNor.Store
{
    public class StoreTutorialScreenManager
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public PrefabListLoadableScreen PrefabListLoadableScreen { private get; set; }

        [Inject]
        public LandingScreenStoreTutorialStartSignal ScreenLoadFinishedSignal { private get; set; }

        [Inject]
        public OverrideTopHudConfigSignal OverrideTopHudConfigSignal { private get; set; }

        public virtual void ShowLandingScreenTutorial()
        {
            ShowStoreTutorialHud();
            ScreenLoader.DisableInteractionOnTopScreen();
            LoadableScreen loadableScreen = CreateLoadableScreenForLandingScreenStoreTutorial();
            // The listener is attached before the overlay starts, so a transition that completes
            // quickly is still caught; AddOnce detaches it after one dispatch.
            ScreenLoader.OnTransitionCompleteSignal.AddOnce(ScreenLoadFinishedSignal.Dispatch);
            ScreenLoader.OverlayScreenAsync(loadableScreen);
        }

        private void ShowStoreTutorialHud()
        {
            TopHudConfig topHudConfig = new TopHudConfig
            {
                DisallowInteraction = true,
                ShowGemCount = true,
                ShowSilverCount = true,
                ShowQuestsMarker = false,
                ShowChatIcon = false,
                ShowSettingsButton = false
            };
            // Dispatched before the overlay loads, so the restricted HUD is already in place while
            // the tutorial screen appears.
            OverrideTopHudConfigSignal.Dispatch(topHudConfig);
        }

        private LoadableScreen CreateLoadableScreenForLandingScreenStoreTutorial()
        {
            // Mutates the injected instance in place; clearing first drops prefab paths from any
            // earlier use, so exactly these two are loaded.
            PrefabListLoadableScreen.Name = "LandingScreenStoreTutorial";
            PrefabListLoadableScreen.PrefabPaths.Clear();
            PrefabListLoadableScreen.PrefabPaths.Add("Prefabs/FTUE/LandingScreenStoreTutorial");
            PrefabListLoadableScreen.PrefabPaths.Add("Prefabs/FTUE/CrazyDaveLandingScreenStoreTutorial");
            return PrefabListLoadableScreen;
        }
    }
}
