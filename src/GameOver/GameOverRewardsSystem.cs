using BravoNor.Engine.Dtos;

namespace BravoNor.GameOver
{
    /// <summary>
    /// Builds rewards from the match request without storing them.
    /// </summary>
    public interface GameOverRewardsGenerator
    {
        // use the game stats to create a rewards object
        Rewards GenerateRewards(GameOverCoordinationRequest request);
    }

    /// <summary>
    /// Stores rewards computed for the same request.
    /// </summary>
    public interface GameOverRewardsPersister
    {
        // persist the rewards
        void Persist(GameOverCoordinationRequest request);
    }
}
