/*
 * Maps an asset bundle name string to a URI string through a single method.
 */
namespace BravoNor.Common
{
	public interface AssetBundleUriCreatorInterface
	{
		string CreateUriFromAssetBundleName(string assetBundleName);
	}
}
