/*
 * Fills the deck-selection model from stored state. The faction comes from local data, and any
 * value other than Plants or Zombies falls back to Plants. Each faction's entry is set to the id
 * of its most recent valid deck, or to an empty string when it has none. Because both keys are
 * written, the commit command's lookup by selected faction always finds an entry.
 */
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.LocalDataStore;
using strange.extensions.command.impl;

namespace BravoNor.Social
{
    public class InitializeChallengeMenuDeckSelectionModelFromGlobalStateCommand : Command
    {
        [Inject]
        public HeroesChallengeMenuDeckSelectionModel HeroesChallengeMenuDeckSelectionModel { private get; set; } //input

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        [Inject]
        public SelectedDeckProvider SelectedDeckProvider { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public override void Execute()
        {
            FactionType selectedFaction = LocalDataProvider.GetLocalData().PvpFaction;
            if (selectedFaction !=  FactionType.Plants && selectedFaction != FactionType.Zombies)
                selectedFaction = FactionType.Plants;

            HeroesChallengeMenuDeckSelectionModel.SelectedFaction = selectedFaction;

            PlayerDeck plantsDeck = SelectedDeckProvider.GetMostRecentValidDeck(FactionType.Plants);
            // An empty string, not null, marks a faction with no deck, and the commit command
            // passes that string on to SelectDeck.
            HeroesChallengeMenuDeckSelectionModel.SelectedDeckIds[FactionType.Plants] = plantsDeck != null ? plantsDeck.Id : string.Empty;

            PlayerDeck zombiesDeck = SelectedDeckProvider.GetMostRecentValidDeck(FactionType.Zombies);
            HeroesChallengeMenuDeckSelectionModel.SelectedDeckIds[FactionType.Zombies] = zombiesDeck != null ? zombiesDeck.Id : string.Empty;

            ChannelLogger.LogDebug("SOCIAL", () =>
            {
                return $"Initialized DeckSelectionModel to {HeroesChallengeMenuDeckSelectionModel}";
            });
        }
    }
}
