using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// The PvP session: the mode chosen, both players' selections, the opponent found, the
    /// matchmaking ticket and whether the local player is still connected.
    /// </summary>
    public class PvpModel
    {
        public PvpMode Mode;
        public Connectivity PlayerConnectivity;
        public PlayerSelectionData PlayerSelectionData;
        public PlayerSelectionData OpponentSelectionData;
        public string OpponentPlayerId;
        public string MatchmakingTicket;
        public bool IsCurrentlyMatchmaking;

        /// <summary>
        /// Clears what the last matchmaking found; the mode and a challenged opponent's id stay.
        /// </summary>
        public void ResetPlayerData()
        {
            OpponentSelectionData = null;
            MatchmakingTicket = null;
            IsCurrentlyMatchmaking = false;
            PlayerConnectivity = Connectivity.Connected;
        }
    }
}
