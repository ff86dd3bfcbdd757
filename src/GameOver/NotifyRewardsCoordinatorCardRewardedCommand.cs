using BravoNor.Application;

namespace BravoNor.GameOver
{
    /// <summary>
    /// Tells the rewards flow the rewarded card has been collected.
    /// </summary>
    public class NotifyRewardsCoordinatorCardRewardedCommand : HeroesCommand
    {
        [Inject]
        public RewardsCoordinator RewardsCoordinator { private get; set; }

        public override void Execute()
        {
            RewardsCoordinator.HandleRewardsCollected();
        }
    }
}
