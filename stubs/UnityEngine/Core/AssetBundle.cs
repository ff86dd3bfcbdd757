// Stand-in for UnityEngine.AssetBundle: a bundle's bytes are UTF-8 JSON, one property an asset (a string is a text asset, an object the asset's serialized fields).
using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private JObject assets;

        /// <summary>
        /// Null when the bytes are not a bundle.
        /// </summary>
        internal static AssetBundle Read(string bundleName, byte[] bytes)
        {
            try
            {
                return new AssetBundle { name = bundleName, assets = JObject.Parse(Encoding.UTF8.GetString(bytes)) };
            }
            catch (JsonReaderException)
            {
                return null;
            }
        }

        public static AssetBundle LoadFromFile(string path)
        {
            return File.Exists(path) ? Read(Path.GetFileName(path), File.ReadAllBytes(path)) : null;
        }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(Object));
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)LoadAsset(name, typeof(T));
        }

        /// <summary>
        /// Names match without case; a name the bundle does not hold, or a type its asset is not of,
        /// loads as null.
        /// </summary>
        public Object LoadAsset(string name, Type type)
        {
            JProperty asset = assets.Properties().FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
            Object loaded = asset == null ? null
                : asset.Value.Type == JTokenType.String ? (type.IsAssignableFrom(typeof(TextAsset)) ? new TextAsset((string)asset.Value) : null)
                : AssetFiles.ReadAsset((JObject)asset.Value, type);
            if (loaded != null)
            {
                loaded.name = Path.GetFileNameWithoutExtension(asset.Name);
            }
            return loaded;
        }

        public string[] GetAllAssetNames()
        {
            return assets.Properties().Select(p => p.Name.ToLowerInvariant()).ToArray();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            destroyed = true;
        }
    }
}
