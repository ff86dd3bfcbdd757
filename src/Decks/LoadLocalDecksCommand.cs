/*
 * Command that replaces the in-memory decks and the unsynced deck changes with the ones read from
 * their persisters.
 */
using BravoNor.Application;

namespace BravoNor.Decks
{
    /// <summary>
    /// Loads the saved decks and their unsynced changes into their holders.
    /// </summary>
    public class LoadLocalDecksCommand : HeroesCommand
    {
        [Inject] public DecksHolder DecksHolder { private get; set; }
        [Inject] public LocalPlayerDecksPersister DecksPersister { private get; set; }
        [Inject] public DecksDeltaHolder DecksDeltaHolder { private get; set; }
        [Inject] public LocalPlayerDecksDeltaPersister DecksDeltaPersister { private get; set; }

        public override void Execute()
        {
            // LocalPlayerDeckProvider reads DecksHolder on each access, so it sees the loaded
            // decks at once.
            DecksHolder.SetLocalDecks(DecksPersister.LoadOrCreate());
            DecksDeltaHolder.SetLocalDeckDeltas(DecksDeltaPersister.LoadOrCreate());
        }
    }
}
