/*
 * Loads a versioned asset paths manifest through its base data service.
 */
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.Game
{
	public class AssetPathsManifestLoader : BinaryJsonFallBackDataService<AssetPathsManifest>
	{
		[Inject]
		public FilePaths FilePaths { private get; set; }

		private int Version;

		protected override string GetRelativePath()
		{
			return FilePaths.GetAssetBundlePathsManifestLocalCachePath(Version);
		}

		public virtual AssetPathsManifest LoadManifest(int manifestVersion)
		{
			// Version must be set before GetData, because GetRelativePath reads it to build the
			// cache path.
			Version = manifestVersion;
			return GetData (string.Empty);
		}
	}
}
