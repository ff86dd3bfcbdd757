/*
 * Holds two project-relative asset folder paths, one labelled source and one labelled target.
 */
namespace BravoNor.Common
{
	public class JsonEnabledAssetConstants
	{
		public const string SOURCE_FOLDER = "Assets/DataAssets";
		public const string TARGET_FOLDER = "Assets/Ship/DataAssets";
	}
}
