using System.Collections;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Extensions for Hashtable.
    /// </summary>
    public static class HashtableExtensions
    {
        /// <summary> Removes all keys specified </summary>
        /// <param name="hashtable">The hashtable to remove from</param>
        /// <param name="keys">The keys to remove</param>
        public static Hashtable ExceptKeys(this Hashtable hashtable, params string[] keys)
        {
            // The same table is changed in place and returned. Keys that are missing are ignored.
            foreach (var key in keys)
            {
                hashtable.Remove(key);
            }

            return hashtable;
        }
    }
}
