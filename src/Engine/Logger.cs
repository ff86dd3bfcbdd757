namespace BravoNor.Engine
{
    /// <summary>
    /// The application's plain logger, bound to UnityLogger.
    /// </summary>
    public interface Logger
    {
    }
}
