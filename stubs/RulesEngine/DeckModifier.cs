// Stand-in for the rules engine's BravoNor.Engine.DeckModifier: puts cards into a deck and takes them out of it.
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine
{
    public class DeckModifier
    {
        [Inject] public EntityModel Entities { get; set; }
        [Inject] public InstanceManager Instances { get; set; }

        public void AddCardAt(Entity card, OrderedCardPool deck, DeckPosition position)
        {
            CardPoolEntry entry = Instances.Get<CardPoolEntry>();
            entry.EntityId = card.Id;
            card.GetComponent<Location>().Zone = CardZone.Deck;
            deck.Entries.Insert(0, entry);
        }

        /// <summary>The card leaves the match; its place in the deck is handed back.</summary>
        public void RemoveCard(int cardId, int deckId)
        {
            OrderedCardPool deck = Entities.GetEntityById(deckId).GetComponent<OrderedCardPool>();
            CardPoolEntry entry = deck.Entries.Find(e => e.EntityId == cardId);
            if (entry == null)
            {
                return;
            }
            deck.Entries.Remove(entry);
            Instances.Return(entry);
            Entities.GetEntityById(cardId).GetComponent<Location>().Zone = CardZone.Discarded;
        }
    }
}
