namespace BravoNor.Multiplayer.Config
{
    /// <summary>
    /// The platform the app runs as; IPlatformProvider adds the lookups the client uses.
    /// </summary>
    public interface PlatformProvider
    {
    }
}
