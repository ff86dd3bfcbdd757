// Stand-in for UnityEngine.Caching: the engine's bundle cache, a file per bundle name and version under Application.persistentDataPath.
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// A bundle downloaded at a version is kept at UnityCache/Shared/{last part of its URL}/{version
    /// as 32 hex digits, or the hash}/__data, as WWW.LoadFromCacheOrDownload writes it.
    /// </summary>
    public static class Caching
    {
        public static bool ready
        {
            get { return true; }
        }

        internal static string PathFor(string url, string version)
        {
            return Path.Combine(Application.persistentDataPath, "UnityCache", "Shared", Path.GetFileName(url), version, "__data");
        }

        internal static string VersionText(int version)
        {
            return version.ToString("x32");
        }

        public static bool IsVersionCached(string url, int version)
        {
            return File.Exists(PathFor(url, VersionText(version)));
        }

        public static bool IsVersionCached(string url, Hash128 hash)
        {
            return File.Exists(PathFor(url, hash.ToString()));
        }

        public static bool CleanCache()
        {
            string folder = Path.Combine(Application.persistentDataPath, "UnityCache");
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            return true;
        }
    }
}
