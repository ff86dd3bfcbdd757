/*
 * Tells GameOverFlowCoordinator, with no data passed, that the one-click purchase flow has
 * finished. HandleOneClickPurchaseFlowFinished does all the work.
 */
using BravoNor.Application;
using BravoNor.GameOver;

namespace BravoNor.Purchasing
{
    public class NotifyGameOverFlowCoordinatorOneClickPurchaseFlowFinishedCommand : HeroesCommand
    {
        [Inject]
        public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        public override void Execute()
        {
            GameOverFlowCoordinator.HandleOneClickPurchaseFlowFinished();
        }
    }
}
