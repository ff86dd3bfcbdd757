namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Whether a PvP player is still taking part in the match.
    /// </summary>
    public enum Connectivity
    {
        Connected,
        Disconnected
    }
}
