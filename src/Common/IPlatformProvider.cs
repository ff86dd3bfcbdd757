/*
 * Extends the multiplayer PlatformProvider with a platform string lookup for any struct value and
 * with the name of an asset bundle folder.
 */
namespace BravoNor.Common {
	public interface IPlatformProvider : BravoNor.Multiplayer.Config.PlatformProvider
	{
		string GetPlatformString<T>(T platform) where T : struct;

		string GetPlatformAssetBundleFolder();
	}
}
