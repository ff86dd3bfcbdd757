// Stand-in for UnityEngine.Caching: remembers which bundle URL was downloaded at which version.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Caching
    {
        private static readonly Dictionary<string, string> Versions = new Dictionary<string, string>();

        public static bool ready
        {
            get { return true; }
        }

        internal static void Store(string url, string version)
        {
            lock (Versions)
            {
                Versions[Path.GetFileName(url)] = version;
            }
        }

        public static bool IsVersionCached(string url, int version)
        {
            return IsVersionCached(url, version.ToString());
        }

        public static bool IsVersionCached(string url, Hash128 hash)
        {
            return IsVersionCached(url, hash.ToString());
        }

        private static bool IsVersionCached(string url, string version)
        {
            lock (Versions)
            {
                return Versions.TryGetValue(Path.GetFileName(url), out string cached) && cached == version;
            }
        }

        public static int? GetCachedVersion(string bundleName)
        {
            lock (Versions)
            {
                return Versions.TryGetValue(Path.GetFileName(bundleName), out string cached) && int.TryParse(cached, out int version) ? version : (int?)null;
            }
        }

        public static bool CleanCache()
        {
            lock (Versions)
            {
                Versions.Clear();
            }
            return true;
        }
    }
}
