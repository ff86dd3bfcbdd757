// Stand-in for UnityEngine.AssetBundle: a named bundle whose assets are the stand-in's files under Application.dataPath.
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        internal static AssetBundle Open(string bundleName)
        {
            return new AssetBundle { name = bundleName };
        }

        public static AssetBundle LoadFromFile(string path)
        {
            return File.Exists(path) ? Open(Path.GetFileName(path)) : null;
        }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(Object));
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)LoadAsset(name, typeof(T));
        }

        public Object LoadAsset(string name, System.Type type)
        {
            string path = name.Replace('\\', '/');
            string folder = Application.dataPath;
            foreach (string prefix in new[] { "assets/", "resources/" })
            {
                if (path.ToLowerInvariant().StartsWith(prefix))
                {
                    path = path.Substring(prefix.Length);
                    folder = prefix == "assets/" ? Application.dataPath : Path.Combine(folder, "Resources");
                }
            }
            if (folder == Application.dataPath && !path.Contains("/"))
            {
                folder = Path.Combine(folder, "Resources");
            }
            string extension = Path.GetExtension(path);
            return AssetFiles.Load(folder, extension.Length > 0 && File.Exists(Path.Combine(folder, path)) ? path : Path.ChangeExtension(path, null), type);
        }

        public string[] GetAllAssetNames()
        {
            string folder = Path.Combine(Application.dataPath, "Resources", name);
            return Directory.Exists(folder)
                ? Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(f => "assets/" + Path.GetRelativePath(Application.dataPath, f).Replace('\\', '/').ToLowerInvariant()).ToArray()
                : new string[0];
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            destroyed = true;
        }
    }
}
