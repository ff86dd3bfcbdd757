using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Utilities
{
    /// <summary>
    /// A list of resource names kept as an asset.
    /// </summary>
    public class ResourceListAsset : ScriptableObject
    {
        public List<string> ResourceNames = new List<string>();
    }
}
