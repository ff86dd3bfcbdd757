// Stand-in for UnityEngine.Shader: property name ids and global keywords/values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, int> PropertyIds = new Dictionary<string, int>();
        private static readonly HashSet<string> GlobalKeywords = new HashSet<string>();
        private static readonly Dictionary<int, object> GlobalValues = new Dictionary<int, object>();

        private Shader()
        {
        }

        public static int PropertyToID(string name)
        {
            lock (PropertyIds)
            {
                if (!PropertyIds.TryGetValue(name, out int id))
                {
                    id = PropertyIds.Count + 1;
                    PropertyIds.Add(name, id);
                }
                return id;
            }
        }

        /// <summary>
        /// Any name gives a new shader in this stub, whereas Unity's Shader.Find returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };

        public static void EnableKeyword(string keyword) => GlobalKeywords.Add(keyword);
        public static void DisableKeyword(string keyword) => GlobalKeywords.Remove(keyword);
        public static bool IsKeywordEnabled(string keyword) => GlobalKeywords.Contains(keyword);

        public static void SetGlobalTexture(int nameID, Texture value) => GlobalValues[nameID] = value;
        public static Texture GetGlobalTexture(int nameID) => GlobalValues.TryGetValue(nameID, out object v) ? v as Texture : null;
    }
}
