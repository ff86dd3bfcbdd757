/*
 * Passes the end of pack opening on to GameOverFlowCoordinator.HandlePackOpeningFinished, without
 * any data of its own.
 */
using BravoNor.Application;
using BravoNor.GameOver;

namespace BravoNor.PackOpening
{
    public class PackOpeningFinishedCommand : HeroesCommand
    {
        [Inject]
        public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        public override void Execute()
        {
            GameOverFlowCoordinator.HandlePackOpeningFinished();
        }
    }
}
