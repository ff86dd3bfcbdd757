/*
 * Command that picks where the game over flow ends. During FTUE progression, when the landing
 * screen is unavailable or no next battle remains, it finishes the flow directly with
 * ShowDeckBuilderFtue, NextBattle or ReturnToHq. In every other case it dispatches the quest
 * rollup signal and leaves the outcome to that flow.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Progression;
using BravoNor.Quests;
using BravoNor.UI;

namespace BravoNor.GameOver
{
    public class ShowPostGameFinalScreenCommand : HeroesCommand
    {
        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }

        [Inject]
        public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        [Inject]
        public DoGameOverQuestRollupFlowSignal DoGameOverQuestRollupFlowSignal { private get; set; }

        public override void Execute()
        {
            // NextBattle below is reached only when a next battle exists and landing access is
            // missing; for example, in FTUE with landing access and a next battle, this test fails
            // and the quest rollup runs instead.
            if (ProgressionUtility.InFtueProgression() && (!ProgressionUtility.HasAccessToLandingScreen() || !ProgressionUtility.HasNextBattleInCurrentProgression()))
            {
                PlantFtueProgress plantFtueProgress = ProgressionUtility.GetPlantFtueProgress();
                if (IsDeckbuilderTutorialStep(plantFtueProgress))
                {
                    GameOverFlowCoordinator.FinishGameOverFlow(GameOverFlowFinalAction.ShowDeckBuilderFtue);
                }
                else if (ProgressionUtility.HasNextBattleInCurrentProgression())
                {
                    GameOverFlowCoordinator.FinishGameOverFlow(GameOverFlowFinalAction.NextBattle);
                }
                else
                {
                    GameOverFlowCoordinator.FinishGameOverFlow(GameOverFlowFinalAction.ReturnToHq);
                }
            }
            else
            {
                DoGameOverQuestRollupFlowSignal.Dispatch();
            }
        }

        /// <summary>
        /// True for exactly the three InDeckbuilderTutorial steps; every other progress value falls
        /// through to the battle or HQ choice.
        /// </summary>
        private bool IsDeckbuilderTutorialStep(PlantFtueProgress progress)
        {
            return progress == PlantFtueProgress.InDeckbuilderTutorial1 ||
                progress == PlantFtueProgress.InDeckbuilderTutorial2 ||
                progress == PlantFtueProgress.InDeckbuilderTutorial3;
        }
    }
}
