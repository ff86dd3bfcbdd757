using BravoNor.Core.DeckEditor;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Inventory;

namespace BravoNor.Decks
{
    /// <summary>
    /// Finds the deck a faction plays with: the one chosen last if it is still valid for the
    /// player's inventory, else the faction's first valid deck.
    /// </summary>
    public class SelectedDeckProvider
    {
        public const int DECK_SIZE = 40;

        [Inject] public RecentDeckHelper RecentDeckHelper { private get; set; }
        [Inject] public PlayerDeckProvider PlayerDeckProvider { private get; set; }
        [Inject] public DeckListConverter DeckListConverter { private get; set; }
        [Inject] public DeckEditorDeckValidator DeckEditorDeckValidator { private get; set; }
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        public bool IsValidDeck(string deckId)
        {
            PlayerDeck deck = string.IsNullOrEmpty(deckId) ? null : PlayerDeckProvider.FindDeckById(deckId);
            return deck != null && DeckEditorDeckValidator.GetValidityOfDeck(deck.HeroId, DeckListConverter.ConvertToDeckData(deck), DECK_SIZE,
                PlayerInventoryHolder.GetLocalPlayerInventory()) == DeckEditorDeckValidator.DeckValidity.Valid;
        }

        /// <summary>
        /// Null when the faction has no valid deck.
        /// </summary>
        public PlayerDeck GetMostRecentValidDeck(FactionType faction)
        {
            var deckIds = PlayerDeckProvider.GetDeckIdsForFaction(faction);
            string recentDeckId = RecentDeckHelper.GetRecentDeckId(faction);
            if (deckIds.Contains(recentDeckId) && IsValidDeck(recentDeckId))
            {
                return PlayerDeckProvider.FindDeckById(recentDeckId);
            }
            string firstValid = deckIds.Find(IsValidDeck);
            return firstValid == null ? null : PlayerDeckProvider.FindDeckById(firstValid);
        }

        /// <summary>
        /// Chooses the faction for play with its most recent valid deck and that deck's hero; no
        /// deck and no hero when the faction has no valid deck.
        /// </summary>
        public void SelectMostRecentValidDeck(PlayerSelectionData selection, FactionType faction)
        {
            PlayerDeck deck = GetMostRecentValidDeck(faction);
            selection.Faction = faction;
            selection.DeckId = deck == null ? null : deck.Id;
            selection.HeroId = deck == null ? null : deck.HeroId;
        }
    }
}
