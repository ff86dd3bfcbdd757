using BravoNor.Application;

namespace BravoNor.GameOver
{
    /// <summary>
    /// Tells the game over flow the menu sounds are loaded.
    /// </summary>
    public class NotifyGameOverFlowCoordinatorSoundBanksSwappedCommand : HeroesCommand
    {
        [Inject]
        public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        public override void Execute()
        {
            GameOverFlowCoordinator.SoundBanksSwapped();
        }
    }
}
