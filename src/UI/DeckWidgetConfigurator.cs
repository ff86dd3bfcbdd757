using BravoNor.Core.Services;
using BravoNor.Decks;
using BravoNor.Engine.Data;

namespace BravoNor.UI
{
    /// <summary>
    /// Shows a player deck on a deck widget: its name and its hero's faction. An unknown deck id
    /// leaves the widget without a name.
    /// </summary>
    public class DeckWidgetConfigurator
    {
        [Inject]
        public PlayerDeckProvider PlayerDeckProvider { private get; set; }

        [Inject]
        public HeroDataService HeroDataService { private get; set; }

        public void Configure(DeckWidgetView deckWidgetView, string deckId)
        {
            PlayerDeck deck = string.IsNullOrEmpty(deckId) ? null : PlayerDeckProvider.FindDeckById(deckId);
            if (deck == null)
            {
                deckWidgetView.SetDeckLabelText(string.Empty);
                return;
            }
            deckWidgetView.SetFaction(HeroDataService.GetHero(deck.HeroId).Faction);
            deckWidgetView.SetDeckLabelText(deck.Name);
        }
    }
}
