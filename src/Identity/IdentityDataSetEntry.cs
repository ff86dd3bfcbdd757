using System;

namespace BravoNor.Identity
{
    /// <summary>
    /// LastPlayed is in epoch seconds, 0 when the persona never played.
    /// </summary>
    [Serializable]
    public class IdentityDataSetEntry
    {
        public int Index;
        public string PersonaID;
        public long LastPlayed;
        public int CardsCollected;
    }
}
