namespace BravoNor.Engine.Utilities
{
    /// <summary>
    /// Runs delayed actions that can be cancelled; nothing asks for one yet.
    /// </summary>
    public interface CancelableDelayHandler
    {
    }
}
