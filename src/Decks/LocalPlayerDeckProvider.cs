/*
 * Keeps the player's decks as a list read through DecksHolder on every access, so a collection
 * swapped in by loading or syncing is seen at once. Create, edit and delete calls only note deck
 * ids in two in-memory lists. PersistChanges turns those ids into deck copies or deletion markers
 * in the sync delta, empties the lists, and writes both the decks and the delta. Callers that edit
 * a deck's cards directly must call MarkDeckAsModified before PersistChanges for the change to
 * reach the delta.
 */
using System.Collections.Generic;
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Utilities;

namespace BravoNor.Decks
{
    /// <summary>
    /// The player's decks from the decks holder. Created, changed and deleted decks are listed as
    /// pending; PersistChanges moves them into the sync delta and writes decks and delta.
    /// </summary>
    public class LocalPlayerDeckProvider : PlayerDeckProvider, CustomDeckListProvider
    {
        /// <summary>
        /// This is the localization key of the template that default deck names are built from.
        /// </summary>
        public const string DEFAULT_DECK_NAME_KEY = "DECK_DEFAULT_NAME";

        [Inject] public DecksHolder DecksHolder { private get; set; }
        [Inject] public DecksDeltaHolder DecksDeltaHolder { private get; set; }
        [Inject] public LocalPlayerDecksPersister DecksPersister { private get; set; }
        [Inject] public LocalPlayerDecksDeltaPersister DecksDeltaPersister { private get; set; }
        [Inject] public HeroDataService HeroDataService { private get; set; }
        [Inject] public LocalizationMapper LocalizationMapper { private get; set; }
        [Inject] public GuidGenerator GuidGenerator { private get; set; }

        /// <summary>
        /// Holds the ids of created or edited decks awaiting PersistChanges, each listed once.
        /// DeleteDeck takes ids out of it.
        /// </summary>
        private readonly List<string> ModifiedDeckIds = new List<string>();
        private readonly List<string> DeletedDeckIds = new List<string>();

        private List<PlayerDeck> Decks
        {
            get { return DecksHolder.GetLocalPlayerDecks().Decks; }
        }

        public PlayerDeck CreateNewDeck(string heroId)
        {
            // The index is the hero's deck count before adding, plus one. For example, a hero with
            // two decks gets index 3 in the new name.
            var deck = new PlayerDeck
            {
                Id = GuidGenerator.GenerateGuid(),
                HeroId = heroId,
                Name = GetDefaultDeckName(heroId, GetDeckIdsForHero(heroId).Count + 1)
            };
            Decks.Add(deck);
            // A new deck counts as modified, so PersistChanges sends it in full.
            MarkDeckAsModified(deck.Id);
            return deck;
        }

        /// <summary>
        /// Null when no deck has the id.
        /// </summary>
        public PlayerDeck FindDeckById(string deckId)
        {
            return Decks.Find(deck => deck.Id == deckId);
        }

        public List<string> GetDeckIdsForFaction(FactionType faction)
        {
            // Each deck's faction comes from its hero's data, looked up once per deck.
            return Decks.FindAll(deck => HeroDataService.GetHero(deck.HeroId).Faction == faction).ConvertAll(deck => deck.Id);
        }

        public bool HasDecksForFaction(FactionType factionType)
        {
            return GetDeckIdsForFaction(factionType).Count > 0;
        }

        public List<string> GetDeckIdsForHero(string heroId)
        {
            return Decks.FindAll(deck => deck.HeroId == heroId).ConvertAll(deck => deck.Id);
        }

        public string GetDefaultDeckName(string heroId, int deckIndex)
        {
            string heroName = LocalizationMapper.TranslateString(HeroTextConstants.GetNameLocKey(heroId));
            return LocalizationMapper.TranslateString(DEFAULT_DECK_NAME_KEY).Fmt(heroName, deckIndex);
        }

        public void DeleteDeck(string deckId)
        {
            // A deck created and deleted before PersistChanges ends up with only a deletion entry,
            // because its id leaves ModifiedDeckIds here.
            Decks.RemoveAll(deck => deck.Id == deckId);
            ModifiedDeckIds.Remove(deckId);
            if (!DeletedDeckIds.Contains(deckId))
            {
                DeletedDeckIds.Add(deckId);
            }
        }

        public void MarkDeckAsModified(string modifiedDeckId)
        {
            if (!ModifiedDeckIds.Contains(modifiedDeckId))
            {
                ModifiedDeckIds.Add(modifiedDeckId);
            }
        }

        public void ClearAllDecks()
        {
            // ToArray copies the list because DeleteDeck removes from it. Enumerating the live
            // List while removing would throw.
            foreach (PlayerDeck deck in Decks.ToArray())
            {
                DeleteDeck(deck.Id);
            }
        }

        /// <summary>
        /// A deck changed twice before a sync has one entry in the delta, holding its latest state.
        /// </summary>
        public void PersistChanges()
        {
            PlayerDeckCollection deltas = DecksDeltaHolder.GetLocalPlayerDeckDeltas();
            foreach (string deckId in ModifiedDeckIds)
            {
                PlayerDeck deck = FindDeckById(deckId);
                // DeleteDeck takes ids out of ModifiedDeckIds, so this lookup finds a deck. Cards
                // are copied so later edits to the deck, or removals made on the delta, leave the
                // other list alone.
                SetDelta(deltas, new PlayerDeck { Id = deck.Id, Name = deck.Name, HeroId = deck.HeroId, Cards = new List<int>(deck.Cards) });
            }
            foreach (string deckId in DeletedDeckIds)
            {
                // Deletions run after changes, so a deletion replaces any change entry for the
                // same id, including one left by an earlier PersistChanges.
                SetDelta(deltas, new PlayerDeck { Id = deckId, Deleted = true });
            }
            ModifiedDeckIds.Clear();
            DeletedDeckIds.Clear();

            // The delta written is the holder's own collection, changed in place above.
            DecksPersister.Write(DecksHolder.GetLocalPlayerDecks());
            DecksDeltaPersister.Write(deltas);
        }

        public CustomDeckListCollection GetAllDeckLists()
        {
            // This is a new list of the same deck objects. Adding to or removing from it leaves
            // the holder alone, but edits to a deck are shared.
            return new CustomDeckListCollection { Decks = new List<PlayerDeck>(Decks) };
        }

        public void ClearAllDecksAndPersist()
        {
            ClearAllDecks();
            PersistChanges();
        }

        private static void SetDelta(PlayerDeckCollection deltas, PlayerDeck deckDelta)
        {
            // Removing first keeps one entry per deck. For example, a deck saved, edited and saved
            // again is replaced rather than listed twice.
            deltas.Decks.RemoveAll(deck => deck.Id == deckDelta.Id);
            deltas.Decks.Add(deckDelta);
        }
    }
}
