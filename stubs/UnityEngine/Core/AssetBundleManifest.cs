// Stand-in for UnityEngine.AssetBundleManifest: the bundles, their hashes and dependencies, read from a .asset JSON file.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundleManifest : Object
    {
        [Serializable]
        public class Entry
        {
            public string name;
            public string hash;
            public List<string> dependencies = new List<string>();
        }

        [SerializeField] private List<Entry> bundles = new List<Entry>();

        public string[] GetAllAssetBundles()
        {
            return bundles.Select(b => b.name).ToArray();
        }

        public Hash128 GetAssetBundleHash(string assetBundleName)
        {
            Entry entry = bundles.FirstOrDefault(b => b.name == assetBundleName);
            return entry == null ? new Hash128() : Hash128.Parse(entry.hash);
        }

        public string[] GetDirectDependencies(string assetBundleName)
        {
            return bundles.FirstOrDefault(b => b.name == assetBundleName)?.dependencies.ToArray() ?? new string[0];
        }

        public string[] GetAllDependencies(string assetBundleName)
        {
            List<string> all = new List<string>();
            Queue<string> next = new Queue<string>(GetDirectDependencies(assetBundleName));
            while (next.Count > 0)
            {
                string dependency = next.Dequeue();
                if (!all.Contains(dependency))
                {
                    all.Add(dependency);
                    foreach (string d in GetDirectDependencies(dependency))
                    {
                        next.Enqueue(d);
                    }
                }
            }
            return all.ToArray();
        }
    }
}
