using System;
using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// Every identity choice the player made in an identity conflict, oldest first.
    /// </summary>
    [Serializable]
    public class IdentityReconciliationHistory
    {
        public List<IdentityReconciliationSelections> Selections;
    }
}
