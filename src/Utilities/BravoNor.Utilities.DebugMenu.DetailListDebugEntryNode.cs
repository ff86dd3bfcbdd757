using System.Collections.Generic;

namespace BravoNor.Utilities
{
    public abstract class DetailListDebugEntryNode : DebugEntryNode
    {
        /// <summary>
        /// Base class for entries that provide a list of detail strings.
        /// </summary>
        public abstract IList<string> GetDetails();
    }
}
