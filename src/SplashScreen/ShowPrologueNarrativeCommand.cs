/*
 * Records that the prologue has been seen, then either skips the narrative or loads it as a
 * screen. The skip is chosen by a remote boolean property. In both cases the flow continues with
 * ShowWhateverIsAfterTheSplashScreenSignal, either at once or when the narrative completes.
 */
using BravoNor.Application;
using BravoNor.CopernicusEvents;
using BravoNor.Engine.Data;
using BravoNor.HeroReward;
using BravoNor.Identity;
using BravoNor.Progression;
using ScreenLoader = BravoNor.Common.ScreenLoader;
using ShowWhateverIsAfterTheSplashScreenSignal = BravoNor.Common.ShowWhateverIsAfterTheSplashScreenSignal;

namespace BravoNor.SplashScreen
{
    public class ShowPrologueNarrativeSignal : strange.extensions.signal.impl.Signal {}

    public class ShowPrologueNarrativeCommand : HeroesCommand
    {
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public NarrativeLoadableScreen Screen { private get; set; }
        [Inject]
        public UserService UserService { private get; set; }
        [Inject]
        public FunnelProgressTracker FunnelProgressTracker { private get; set; }
        [Inject]
        public Common.ShowWhateverIsAfterTheSplashScreenSignal ShowWhateverIsAfterTheSplashScreenSignal { private get; set; }

        [Inject]
        public Common.GatsClientInterface GatsClient { private get; set; }

        public override void Execute()
        {
            // Progress is recorded before the toggle check, so the HasSeenPrologue tag is set to 1
            // even when narratives are disabled. SplashScreenViewMediator tests this tag as > 0,
            // so on a later launch it shows the play button instead of the prologue.
            RecordUserProgress();

            if (NarrativesDisabled())
            {
                ShowWhateverIsAfterTheSplashScreenSignal.Dispatch();
            }
            else
            {
                LoadNarrativeScreen();
            }
        }

        private void RecordUserProgress()
        {
            FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.FirstComicStart);
            UserService.Tag(UserTag.HasSeenPrologue, 1);
            UserService.Save();
        }

        private bool NarrativesDisabled()
        {
            // Reads the property named TurnOffNarratives_Prologue, with false passed as the second
            // argument. When the property is true, the narrative screen is not loaded.
            return GatsClient.GetBooleanProperty("TurnOffNarratives_Prologue", false);    
        }

        private void LoadNarrativeScreen()
        {
            Screen.Name = "PrologueNarrative";
            Screen.EnableTouchScript = true;
            Screen.PrefabPaths.Add("Prefabs/FTUE/Prologue");
            // AddOnce removes the listener after its first call, so the continuation signal is
            // dispatched at most once per registration.
            Screen.OnNarrativeComplete.AddOnce(ShowWhateverIsAfterTheSplashScreenSignal.Dispatch);
            // The screen is configured completely, including its completion listener, before it is
            // handed to the loader.
            ScreenLoader.ReplaceScreenAndMaintainAsync(Screen);
        }
    }
}
