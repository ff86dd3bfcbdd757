using BravoNor.Core.Services;
using BravoNor.Engine.Data;

namespace BravoNor.Decks
{
    /// <summary>
    /// Keeps a chosen deck as its faction's most recent one, which later selections start from.
    /// </summary>
    public class SelectedDeckPersister
    {
        [Inject] public RecentDeckHelper RecentDeckHelper { private get; set; }
        [Inject] public PlayerDeckProvider PlayerDeckProvider { private get; set; }
        [Inject] public HeroDataService HeroDataService { private get; set; }

        /// <summary>
        /// An unknown deck id is not kept.
        /// </summary>
        public void SelectDeck(string deckId)
        {
            PlayerDeck deck = string.IsNullOrEmpty(deckId) ? null : PlayerDeckProvider.FindDeckById(deckId);
            if (deck != null)
            {
                RecentDeckHelper.SaveRecentDeck(HeroDataService.GetHero(deck.HeroId).Faction, deck.HeroId, deckId);
            }
        }
    }
}
