namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Finds an opponent from the open queue for the player in PvpModel; the result comes back as
    /// MatchmakingCompleteSignal or MatchmakingErrorSignal.
    /// </summary>
    public interface IMatchmakingClient
    {
        void FindMatchAsync();

        void CancelMatchmaking();
    }
}
