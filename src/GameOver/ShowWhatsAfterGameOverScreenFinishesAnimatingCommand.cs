/*
 * Command that forwards to GameOverFlowCoordinator.GameOverScreenFinishedAnimating through a
 * private helper; it holds no state and passes no arguments.
 */
using BravoNor.Application;
using BravoNor.UI;

namespace BravoNor.GameOver
{
    public class ShowWhatsAfterGameOverScreenFinishesAnimatingCommand : HeroesCommand
    {
        [Inject]
        public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        public override void Execute()
        {
            ProceedToNextGameOverStep();
        }

        private void ProceedToNextGameOverStep()
        {
            GameOverFlowCoordinator.GameOverScreenFinishedAnimating();
        }
    }
}
