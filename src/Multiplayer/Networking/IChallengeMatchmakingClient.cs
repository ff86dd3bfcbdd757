namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Challenges one opponent; answered like a search of the open queue.
    /// </summary>
    public interface IChallengeMatchmakingClient
    {
        void CreateChallengeAsync(string opponentPlayerId);
    }
}
