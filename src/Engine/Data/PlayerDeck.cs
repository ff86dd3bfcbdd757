using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// A deck the player built for a hero: its main deck card ids, one entry per copy.
    /// </summary>
    public class PlayerDeck
    {
        public string Id;
        public string Name;
        public string HeroId;
        public List<int> Cards = new List<int>();

        /// <summary>
        /// Set only on a deck in a delta, to tell the server the deck was deleted.
        /// </summary>
        public bool Deleted;
    }
}
