/*
 * Takes an AssetPathsManifest and exposes a Ready flag. It maps asset paths to bundle names and
 * usable asset names, and checks whether a path is bundled.
 */
namespace BravoNor.Common
{
	public interface AssetPathProviderInterface
	{
		bool Ready { get; }

		void SetAssetPathsManifest(AssetPathsManifest manifest);

		string AssetPathToBundleName(string assetPath);

		string AssetPathToUsableAssetName(string assetPath);

		bool IsAssetBundled(string assetPathNoExtension);
	}
}
