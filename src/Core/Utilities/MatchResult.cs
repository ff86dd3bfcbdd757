namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// How a finished match ended for the local player.
    /// </summary>
    public enum MatchResult
    {
        Win,
        Loss,
        Draw
    }
}
