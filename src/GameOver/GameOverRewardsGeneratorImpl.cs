using BravoNor.Common;
using BravoNor.Game;
using BravoNor.Progression;

namespace BravoNor.GameOver
{
    /// <summary>
    /// The rewards of a match: a PvE battle gives its silver on the first win only, and a win on a
    /// battle already won tells that its silver is all earned; a PvP win gives silver every time;
    /// a loss gives nothing. Call before the result is recorded on the battle.
    /// </summary>
    public class GameOverRewardsGeneratorImpl : GameOverRewardsGenerator
    {
        public const string PVE_FIRST_WIN_SILVER = "PveFirstWinSilver";
        public const string PVP_WIN_SILVER = "PvpWinSilver";

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public PvEProgressTracker PvEProgressTracker { private get; set; }

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        public Rewards GenerateRewards(GameOverCoordinationRequest request)
        {
            var rewards = new Rewards();
            if (!request.WonGame)
            {
                return rewards;
            }
            if (!request.WasPveGame)
            {
                rewards.Silver = GatsClient.GetIntegerProperty(PVP_WIN_SILVER, 10);
                return rewards;
            }
            ProgressionNode node = GameConfig.ProgressionNode;
            if (PvEProgressTracker.GetWins(node.ProgressionId, node.NodeIndex) == 0)
            {
                rewards.Silver = GatsClient.GetIntegerProperty(PVE_FIRST_WIN_SILVER, 50);
            }
            else
            {
                rewards.MaxSilverAcquired = true;
            }
            return rewards;
        }
    }
}
