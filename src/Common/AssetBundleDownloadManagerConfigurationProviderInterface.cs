/*
 * Supplies download settings: an int cap on simultaneous downloads, a float timeout, and endpoint
 * and asset version strings.
 */
namespace BravoNor.Common
{
	public interface AssetBundleDownloadManagerConfigurationProviderInterface
	{
		int GetMaximumSimultaneousDownloads();

		float GetDownloadTimeout();

		string GetServerEndpointUri();

		string GetAssetVersion();
	}
}
