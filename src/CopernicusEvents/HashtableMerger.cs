using System.Collections;

namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// Merges two hashtables by overwriting entries in place.
    /// </summary>
    public static class HashtableMerger
    {
        /// <summary>
        /// Adds each value in {valuesToAdd} table into the {basevaluesToAddTo} hashtable, returning
        /// the resulting hashtable.
        /// 
        /// If a value that exists in valuesToAdd already exists in baseValuesToAddTo, it will be
        /// overwritten with its value in valuesToAdd.
        /// </summary>
        public static Hashtable Merge(Hashtable valuesToAdd, Hashtable baseValuesToAddTo)
        {
            var valuesToAddEnumerator = valuesToAdd.GetEnumerator();
            while (valuesToAddEnumerator.MoveNext())
            {
                DictionaryEntry pair = (DictionaryEntry)valuesToAddEnumerator.Current;

                // The Contains check keeps Add from throwing on a key that already exists; on a
                // clash the value from valuesToAdd wins.
                if (baseValuesToAddTo.Contains(pair.Key))
                {
                    baseValuesToAddTo[pair.Key] = pair.Value;
                }
                else
                {
                    baseValuesToAddTo.Add(pair.Key, pair.Value);
                }
            }

            return baseValuesToAddTo;
        }
    }
}
