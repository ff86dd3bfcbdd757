/// <summary>
/// The version of the installed app bundle.
/// </summary>
public static class CurrentBundleVersion
{
    public static string Version
    {
        get { return UnityEngine.Application.version; }
    }
}
