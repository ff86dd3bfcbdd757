using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// The player's decks as stored and synced, or the changed ones in a delta.
    /// </summary>
    public class PlayerDeckCollection : SyncBatch
    {
        public List<PlayerDeck> Decks = new List<PlayerDeck>();
    }
}
