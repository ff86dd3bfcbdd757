using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// The deck lists the player made themselves.
    /// </summary>
    public class CustomDeckListCollection
    {
        public List<PlayerDeck> Decks = new List<PlayerDeck>();
    }
}
