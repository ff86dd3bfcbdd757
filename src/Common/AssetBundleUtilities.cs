using System.IO;

namespace BravoNor.Common
{
    public static class AssetBundleUtilities
    {
        /// <summary>
        /// Where the engine's bundle cache keeps a downloaded bundle: a folder per bundle name, one
        /// per version in it, and the bundle's data file. A URL is taken by its last part.
        /// </summary>
        public static string GetPathForBundle(string bundleName, int version)
        {
            string name = Path.GetFileName(bundleName.Replace('\\', '/'));
            return Path.Combine(UnityEngine.Application.persistentDataPath, "UnityCache", "Shared", name, version.ToString("x32"), "__data");
        }
    }
}
