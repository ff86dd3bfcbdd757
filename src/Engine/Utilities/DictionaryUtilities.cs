/*
 * Formats a dictionary as a single line for log output.
 */
using System.Collections.Generic;
using System.Linq;

namespace BravoNor.Engine.Utilities
{
    public static class DictionaryUtilities
    {
        /// <summary>
        /// For logs, e.g. "{a: 1, b: 2}".
        /// </summary>
        public static string DictionaryToString<TKey, TValue>(IDictionary<TKey, TValue> dictionary)
        {
            // Null gives "null" and an empty dictionary "{}". A null value prints as nothing, as
            // in "a: ". Pairs appear in enumeration order.
            return dictionary == null ? "null" : "{" + string.Join(", ", dictionary.Select(pair => pair.Key + ": " + pair.Value)) + "}";
        }
    }
}
