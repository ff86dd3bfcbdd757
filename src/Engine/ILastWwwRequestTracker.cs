namespace BravoNor.Engine
{
    /// <summary>
    /// The URL of the last WWW download started, reported with error logs.
    /// </summary>
    public interface ILastWwwRequestTracker
    {
        string LastWwwRequestUrl { get; set; }
    }
}
