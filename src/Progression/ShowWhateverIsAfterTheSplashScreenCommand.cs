/*
 * Chooses the first screen after the splash screen. It records the first comic close in the funnel
 * tracker and shows the prologue narrative if the user has not seen it. Otherwise it routes by the
 * plant FTUE stage: an unfinished FTUE node starts a game, a deck-builder tutorial stage opens the
 * deck editor FTUE for that stage, and Done loads the landing screen.
 */
using System;
using BravoNor.Application;
using BravoNor.CopernicusEvents;
using BravoNor.DeckEditor;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.LandingScreen;
using BravoNor.SplashScreen;

namespace BravoNor.Progression
{
    public class ShowWhateverIsAfterTheSplashScreenCommand : HeroesCommand
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }

        [Inject]
        public LoadAssetsAndShowLandingScreenSignal ShowLandingScreenSignal { private get; set; }

        [Inject]
        public ShowGameSignal ShowGameSignal { private get; set; }

        [Inject]
        public FunnelProgressTracker FunnelProgressTracker { private get; set; }

        [Inject]
        public ShowDeckEditorFtueSignal ShowDeckEditorFtueSignal { private get; set; }

        [Inject]
        public ShowPrologueNarrativeSignal ShowPrologueNarrativeSignal { private get; set; }

        [Inject]
        public UserService UserService { private get; set; }

        public override void Execute()
        {
            // Set before any branch, so the player id also holds on the prologue path.
            GameConfig.PlayerSelectionData.PlayerId = "10";

            FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.FirstComicClose);

            if (UserService.GetTagValue(UserTag.HasSeenPrologue) == 0)
            {
                ShowPrologueNarrativeSignal.Dispatch();
                // Returning here skips all FTUE routing for this execution.
                return;
            }

            switch (ProgressionUtility.GetPlantFtueProgress())
            {
                case PlantFtueProgress.InNode:
                    // GameConfig is pointed at the current FTUE node before the game signal fires.
                    ProgressionUtility.SetGameConfigWithFtueProgression();
                    ShowGameSignal.Dispatch();
                    break;
                case PlantFtueProgress.InDeckbuilderTutorial1:
                case PlantFtueProgress.InDeckbuilderTutorial2:
                case PlantFtueProgress.InDeckbuilderTutorial3:
                    // Progress is computed a second time to supply the signal's payload.
                    ShowDeckEditorFtueSignal.Dispatch(ProgressionUtility.GetPlantFtueProgress());
                    break;
                case PlantFtueProgress.Done:
                    ShowLandingScreenSignal.Dispatch();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
