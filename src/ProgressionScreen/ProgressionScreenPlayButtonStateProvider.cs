/*
 * Decides whether the progression screen's play button is enabled: true exactly when the deck ID
 * in GameConfig's player selection passes SelectedDeckProvider.IsValidDeck.
 */
using strange.extensions.context.api;
using BravoNor.Decks;
using BravoNor.Game;

namespace BravoNor.ProgressionScreen
{
    public class ProgressionScreenPlayButtonStateProvider
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public SelectedDeckProvider DeckProvider { private get; set; }
 
        public bool IsPlayButtonEnabled()
        {
            string deckId = GameConfig.PlayerSelectionData.DeckId;
            bool isDeckValid = DeckProvider.IsValidDeck(deckId);
            return isDeckValid;       
        }
    }
}
