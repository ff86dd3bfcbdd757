namespace BravoNor.Game
{
    /// <summary>
    /// The key of this app's config on the GATS server.
    /// </summary>
    public interface GatsKeyProvider
    {
        string GetGatsKey();
    }
}
