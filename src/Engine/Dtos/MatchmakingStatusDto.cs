namespace BravoNor.Engine.Dtos
{
    /// <summary>
    /// The matchmaking server's answer about a ticket: still searching, or matched with the
    /// opponent found.
    /// </summary>
    public class MatchmakingStatusDto
    {
        public const string MATCHED = "Matched";

        public string Ticket;
        public string Status;
        public string OpponentPlayerId;
        public PlayerSelectionData OpponentSelectionData;
    }
}
