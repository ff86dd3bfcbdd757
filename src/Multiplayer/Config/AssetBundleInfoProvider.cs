/*
 * Reports the version of the loaded asset bundle, as a string.
 */
namespace BravoNor.Multiplayer.Config
{
    public interface AssetBundleInfoProvider
    {
        string GetLoadedVersion();
    }
}
