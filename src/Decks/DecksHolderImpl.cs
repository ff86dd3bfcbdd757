using BravoNor.Engine.Data;

namespace BravoNor.Decks
{
    /// <summary>
    /// Holds the player's decks in memory; it starts with none.
    /// </summary>
    public class DecksHolderImpl : DecksHolder
    {
        private PlayerDeckCollection Decks = new PlayerDeckCollection();

        public PlayerDeckCollection GetLocalPlayerDecks()
        {
            return Decks;
        }

        public void SetLocalDecks(PlayerDeckCollection deckCollection)
        {
            Decks = deckCollection;
        }

        public void ClearLocalDecks()
        {
            Decks = new PlayerDeckCollection();
        }
    }
}
