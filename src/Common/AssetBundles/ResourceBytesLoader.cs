using UnityEngine;

namespace BravoNor.Common.AssetBundles
{
    /// <summary>
    /// Reads the bytes of a text or .bytes asset in Resources; null when there is none.
    /// </summary>
    public class ResourceBytesLoader : BytesLoader
    {
        public byte[] Load(string id)
        {
            TextAsset asset = Resources.Load<TextAsset>(id);
            return asset == null ? null : asset.bytes;
        }
    }
}
