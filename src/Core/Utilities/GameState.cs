namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Where the match stands: not set up yet, running, failed to set up, or over.
    /// </summary>
    public enum GameState
    {
        None,
        Running,
        Error,
        Over
    }
}
