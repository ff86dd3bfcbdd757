using System;
using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// One identity choice: the persona ids offered and the one picked.
    /// </summary>
    [Serializable]
    public class IdentityReconciliationSelections
    {
        public List<string> IdentitiesToPickFrom;
        public string IdentityPicked;
    }
}
