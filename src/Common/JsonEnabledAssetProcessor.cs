/*
 * Converts an asset into a JSON-ready value, returned as a plain object.
 */
namespace BravoNor.Common {
	public interface JsonEnabledAssetProcessor
	{
		object ToJsonObject();
	}
}
