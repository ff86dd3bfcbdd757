/*
 * Command run with a deck id. It points the shared player-deck data provider at that deck. It then
 * dispatches ShowDeckEditorSignal with a card screen config naming the deck's hero, the
 * DeckEditorController type and that provider.
 */
using BravoNor.Application;
using BravoNor.Decks;
using BravoNor.UI.DeckEditor;

namespace BravoNor.DeckEditor
{
    /// <summary>
    /// Opens the deck editor on a saved player deck, keeping the current screen to return to.
    /// </summary>
    public class ShowDeckEditorForPlayerDeckCommand : HeroesCommand
    {
        [Inject] public string DeckId { private get; set; }
        [Inject] public PlayerDeckProvider PlayerDeckProvider { private get; set; }
        [Inject] public PlayerDeckDeckEditorDataProvider DataProvider { private get; set; }
        [Inject] public ShowDeckEditorSignal ShowDeckEditorSignal { private get; set; }

        public override void Execute()
        {
            // This is set before dispatching so the editor reads this deck. DeckId must name a
            // saved deck, since FindDeckById gives null when no deck has the id and HeroId is read
            // from its result.
            DataProvider.DeckId = DeckId;
            ShowDeckEditorSignal.Dispatch(new CardScreenConfig
            {
                HeroId = PlayerDeckProvider.FindDeckById(DeckId).HeroId,
                DeckEditorControllerType = typeof(DeckEditorController),
                DeckEditorDataProvider = DataProvider
            }, true);
        }
    }
}
