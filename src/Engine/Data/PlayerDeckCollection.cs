using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// The player's decks as stored and synced, or the changed ones in a delta.
    /// </summary>
    public class PlayerDeckCollection
    {
        public List<PlayerDeck> Decks = new List<PlayerDeck>();

        /// <summary>
        /// Set on a delta sent to the server, so a batch sent again is applied once.
        /// </summary>
        public string BatchIdentifier;
    }
}
