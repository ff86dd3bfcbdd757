/*
 * Loads raw bytes for a string id and returns them as a byte array.
 */
namespace BravoNor.Common.AssetBundles {
	public interface BytesLoader
	{
		byte[] Load(string id);
	}
}
