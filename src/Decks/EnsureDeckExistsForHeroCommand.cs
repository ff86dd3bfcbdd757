/*
 * Command that does nothing when the hero already has a deck. Otherwise it fills a new deck with
 * the auto-built default-theme card list, marks and writes it, and stores it with the hero as its
 * faction's recent deck.
 */
using BravoNor.Application;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Data;
using BravoNor.Game;

namespace BravoNor.Decks
{
    /// <summary>
    /// A hero without a deck gets one auto-built from the player's cards, saved as the recent deck
    /// of its faction.
    /// </summary>
    public class EnsureDeckExistsForHeroCommand : HeroesCommand
    {
        [Inject] public string HeroId { private get; set; }
        [Inject] public PlayerDeckProvider PlayerDeckProvider { private get; set; }
        [Inject] public AutoDeckBuilder AutoDeckBuilder { private get; set; }
        [Inject] public HeroDataService HeroDataService { private get; set; }
        [Inject] public RecentDeckHelper RecentDeckHelper { private get; set; }

        public override void Execute()
        {
            // Any existing deck, valid or not, is enough to skip building.
            if (PlayerDeckProvider.GetDeckIdsForHero(HeroId).Count > 0)
            {
                return;
            }

            // Only MainDeckCardIds of the build result is used, and the builder starts from an
            // empty DeckData.
            DeckData deckData = AutoDeckBuilder.BuildDeckForHero(HeroId, AutoDeckBuilder.DEFAULT_DECK_THEME, new DeckData()).DeckData;
            PlayerDeck deck = PlayerDeckProvider.CreateNewDeck(HeroId);
            deck.Cards.AddRange(deckData.MainDeckCardIds);
            // Cards are added after CreateNewDeck, so the deck is marked again and written only
            // once it holds them.
            PlayerDeckProvider.MarkDeckAsModified(deck.Id);
            PlayerDeckProvider.PersistChanges();
            RecentDeckHelper.SaveRecentDeck(HeroDataService.GetHero(HeroId).Faction, HeroId, deck.Id);
        }
    }
}
