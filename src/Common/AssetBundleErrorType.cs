/*
 * Classifies asset bundle failures; None is 0, so an unassigned value reads as no error.
 */
namespace BravoNor.Common {
	public enum AssetBundleErrorType
	{
		None,
		NetworkError,
		DiskError
	}
}
