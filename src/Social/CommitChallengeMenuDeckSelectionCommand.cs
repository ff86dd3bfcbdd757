/*
 * Commits a deck choice from the injected selection model. It logs the model under the SOCIAL
 * channel, hands the selected faction's name to the faction persister, and hands that faction's
 * entry from SelectedDeckIds to the deck persister.
 */
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.PVP;
using strange.extensions.command.impl;

namespace BravoNor.Social
{
    public class CommitChallengeMenuDeckSelectionCommand : Command
    {
        [Inject]
        public HeroesChallengeMenuDeckSelectionModel HeroesChallengeMenuDeckSelectionModel { private get; set; } //input

        [Inject]
        public PvpSelectionPersister SelectionPersister { private get; set; }

        [Inject]
        public SelectedDeckPersister SelectedDeckPersister { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public override void Execute()
        {
            ChannelLogger.LogDebug("SOCIAL", () =>
            {
                return $"Committing DeckSelectionModel: {HeroesChallengeMenuDeckSelectionModel}";
            });

            FactionType selectedFaction = HeroesChallengeMenuDeckSelectionModel.SelectedFaction;
            SelectionPersister.PersistFaction(selectedFaction.ToString());
            // The dictionary indexer throws KeyNotFoundException if the selected faction has no
            // entry. The initialize command always writes both Plants and Zombies, using an empty
            // string when a faction has no deck.
            SelectedDeckPersister.SelectDeck(HeroesChallengeMenuDeckSelectionModel.SelectedDeckIds[selectedFaction]);
        }
    }
}
