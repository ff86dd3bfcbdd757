using System;
using System.Collections.Generic;

namespace BravoNor.Common.AssetBundles
{
    /// <summary>
    /// A group file (.abg): the bundles of the group with the version of each, as JSON.
    /// </summary>
    [Serializable]
    public class AssetBundleGroup
    {
        [Serializable]
        public class Info
        {
            public string Name;
            public int Version;
        }

        public List<Info> Contents = new List<Info>();
    }
}
