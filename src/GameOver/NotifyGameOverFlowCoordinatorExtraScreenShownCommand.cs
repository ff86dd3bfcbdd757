using BravoNor.Application;

namespace BravoNor.GameOver
{
    /// <summary>
    /// Tells the game over flow a screen opened over it.
    /// </summary>
    public class NotifyGameOverFlowCoordinatorExtraScreenShownCommand : HeroesCommand
    {
        [Inject]
        public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        public override void Execute()
        {
            GameOverFlowCoordinator.HandleExtraScreenShown();
        }
    }
}
