using BravoNor.Application;

namespace BravoNor.GameOver
{
    /// <summary>
    /// Tells the game over flow the screen opened over it has closed.
    /// </summary>
    public class NotifyGameOverFlowCoordinatorExtraScreenClosedCommand : HeroesCommand
    {
        [Inject]
        public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        public override void Execute()
        {
            GameOverFlowCoordinator.HandleExtraScreenClosed();
        }
    }
}
