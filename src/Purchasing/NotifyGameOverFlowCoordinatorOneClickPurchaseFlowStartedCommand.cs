/*
 * Tells GameOverFlowCoordinator, with no data passed, that the one-click purchase flow has
 * started. HandleOneClickPurchaseFlowStarted does all the work.
 */
using BravoNor.Application;
using BravoNor.GameOver;

namespace BravoNor.Purchasing
{
    public class NotifyGameOverFlowCoordinatorOneClickPurchaseFlowStartedCommand : HeroesCommand
    {
        [Inject]
        public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        public override void Execute()
        {
            GameOverFlowCoordinator.HandleOneClickPurchaseFlowStarted();
        }
    }
}
