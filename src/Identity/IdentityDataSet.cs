using System;
using System.Collections.Generic;

namespace BravoNor.Identity
{
    /// <summary>
    /// What the server holds for each persona of an identity conflict, so the player can tell
    /// them apart. Sent with the persona ids, returned with the rest filled in.
    /// </summary>
    [Serializable]
    public class IdentityDataSet
    {
        public List<IdentityDataSetEntry> DataSet = new List<IdentityDataSetEntry>();
    }
}
