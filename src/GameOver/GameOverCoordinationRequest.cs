using BravoNor.Core.Data;
using BravoNor.Engine;

namespace BravoNor.GameOver
{
    /// <summary>
    /// What the game over flow is run for: how the finished game went, the side played, its node
    /// (PvE only) and rewards, and whether the post-game server work has finished.
    /// </summary>
    public class GameOverCoordinationRequest
    {
        public bool WonGame;
        public FactionType PlayedAs;
        public Rewards GameRewards = new Rewards();
        public NodeConfig NodeConfig;
        public bool WasFtueGame;
        public bool WasPveGame;
        public bool ServerInteractionsComplete;
    }
}
