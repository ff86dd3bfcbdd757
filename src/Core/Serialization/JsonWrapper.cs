/*
 * Converts JSON text into plain .NET values. The text is parsed into Newtonsoft tokens, and
 * ToPlainValue then walks them recursively. For example, [1, 2.5] becomes a List<object> holding
 * 1L and 2.5d.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BravoNor.Core.Serialization
{
    /// <summary>
    /// Reads JSON into plain values: objects become Dictionary&lt;string, object&gt;, arrays
    /// List&lt;object&gt;, whole numbers long and other numbers double. Text that is not JSON gives
    /// null.
    /// </summary>
    public class JsonWrapper
    {
        public virtual object Deserialize(string json)
        {
            if (json == null)
            {
                // A null input returns null instead of reaching the parser.
                return null;
            }
            try
            {
                return ToPlainValue(JToken.Parse(json));
            }
            catch (JsonReaderException)
            {
                return null;
            }
        }

        private static object ToPlainValue(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    // Each property value is converted recursively, so nested objects also become
                    // dictionaries.
                    return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToPlainValue(p.Value));
                case JTokenType.Array:
                    return token.Children().Select(ToPlainValue).ToList();
                case JTokenType.Integer:
                    return token.Value<long>();
                case JTokenType.Float:
                    return token.Value<double>();
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    // Strings, booleans and other scalars are returned as the raw value Newtonsoft
                    // stored.
                    return ((JValue)token).Value;
            }
        }
    }
}
