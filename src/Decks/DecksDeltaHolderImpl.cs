using BravoNor.Engine.Data;

namespace BravoNor.Decks
{
    /// <summary>
    /// Holds the changed and deleted decks not yet synced, one entry per deck.
    /// </summary>
    public class DecksDeltaHolderImpl : DecksDeltaHolder
    {
        private PlayerDeckCollection DeckDeltas = new PlayerDeckCollection();

        public PlayerDeckCollection GetLocalPlayerDeckDeltas()
        {
            return DeckDeltas;
        }

        public void SetLocalDeckDeltas(PlayerDeckCollection deckDeltaCollection)
        {
            DeckDeltas = deckDeltaCollection;
        }

        public void ClearLocalDeckDeltas()
        {
            DeckDeltas = new PlayerDeckCollection();
        }

        public bool NeedsSync()
        {
            return DeckDeltas.Decks.Count > 0;
        }
    }
}
