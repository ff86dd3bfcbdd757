using System;
using System.Collections.Generic;

namespace BravoNor.Common
{
    /// <summary>
    /// The bundle each asset ships in, by the asset's project path ("Assets/.../Name.ext").
    /// </summary>
    [Serializable]
    public class AssetPathsManifest
    {
        [Serializable]
        public class Entry
        {
            public string AssetPath;
            public string BundleName;
        }

        public List<Entry> Assets = new List<Entry>();
    }
}
