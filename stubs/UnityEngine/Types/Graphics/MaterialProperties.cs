// Stand-in helper (no Unity counterpart): the property store shared by Material and MaterialPropertyBlock.
using System.Collections.Generic;

namespace UnityEngine
{
    internal sealed class MaterialProperties
    {
        internal readonly Dictionary<int, object> Values = new Dictionary<int, object>();

        internal T Get<T>(int id) => Values.TryGetValue(id, out object v) && v is T t ? t : default;

        internal void CopyFrom(MaterialProperties other)
        {
            Values.Clear();
            foreach (KeyValuePair<int, object> pair in other.Values)
            {
                Values[pair.Key] = pair.Value;
            }
        }
    }
}
