namespace BravoNor.Application
{
    /// <summary>
    /// The device's own locale settings, as the platform reports them.
    /// </summary>
    public interface NativePlatformBridge
    {
        string GetRawCountryCode();

        string GetRawLanguageCode();

        string GetRawLanguageScriptCode();
    }
}
