namespace BravoNor.Engine.Dtos
{
    /// <summary>
    /// Asks the matchmaking server for a match: who plays and, for a challenge, against whom.
    /// </summary>
    public class MatchmakingRequestDto
    {
        public PlayerSelectionData PlayerSelectionData;
        public string Mode;
        public string OpponentPlayerId;
    }
}
