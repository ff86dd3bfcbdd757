/*
 * Command with no logic of its own: it tells the injected GameOverFlowCoordinator that the reward
 * screen has finished.
 */
using BravoNor.Application;

namespace BravoNor.GameOver
{
    public class ShowWhatsAfterGameOverRewardScreenCommand : HeroesCommand
    {
        [Inject]
        public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        public override void Execute()
        {
            GameOverFlowCoordinator.RewardScreenFinished();
        }
    }
}
