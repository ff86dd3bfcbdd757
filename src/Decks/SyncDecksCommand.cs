/*
 * Batch sync for decks. When the delta holds entries, the delta is sanitized, handed out as the
 * batch and replaced by an empty one. The batch is then posted as JSON to the persistence server
 * with batch-id, auth and version headers. TakeServerData takes the returned collection as the
 * local decks.
 */
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Identity;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;

namespace BravoNor.Decks
{
    /// <summary>
    /// Sends the unsynced deck changes to the server, keeping them in the sync-in-progress file
    /// until the server accepts them, then takes the server's decks as the local ones.
    /// </summary>
    public class SyncDecksCommand : BatchSyncCommand<PlayerDeckCollection>
    {
        private const string SYNC_PATH = "v1/decks/sync";

        [Inject] public DecksHolder DecksHolder { private get; set; }
        [Inject] public DecksDeltaHolder DecksDeltaHolder { private get; set; }
        [Inject] public ISyncDecksSanitizer SyncDecksSanitizer { private get; set; }
        [Inject] public LocalPlayerDecksPersister DecksPersister { private get; set; }
        [Inject] public LocalPlayerDecksDeltaPersister DecksDeltaPersister { private get; set; }
        [Inject] public LocalPlayerDecksSyncPersister LocalPlayerDecksSyncPersister { private get; set; }
        [Inject] public WebRequestProcessor WebRequestProcessor { private get; set; }
        [Inject] public WebRequestFactory WebRequestFactory { private get; set; }
        [Inject] public ServerEnvironment ServerEnvironment { private get; set; }

        protected override AbstractIdentityBasedPersister<PlayerDeckCollection> SyncPersister
        {
            get { return LocalPlayerDecksSyncPersister; }
        }

        /// <summary>
        /// Sync is skipped when the delta holds no entries.
        /// </summary>
        protected override bool NeedsSync()
        {
            return DecksDeltaHolder.NeedsSync();
        }

        protected override PlayerDeckCollection TakeChanges()
        {
            // The sanitizer edits the batch in place before the holder gets a fresh collection, so
            // batch keeps the old one with all its entries.
            PlayerDeckCollection batch = DecksDeltaHolder.GetLocalPlayerDeckDeltas();
            SyncDecksSanitizer.Sanitize(batch);
            DecksDeltaHolder.ClearLocalDeckDeltas();
            // Writing the now-empty delta keeps a later load from bringing back changes already
            // taken into this batch. Edits made meanwhile start a new delta.
            DecksDeltaPersister.Write(DecksDeltaHolder.GetLocalPlayerDeckDeltas());
            return batch;
        }

        protected override void Send(PlayerDeckCollection batch)
        {
            // On success the server's collection goes to HandleCompletion with true; a failure
            // goes through HandleFailure.
            var request = WebRequestFactory.CreateSerializedJsonPostRequest<PlayerDeckCollection, PlayerDeckCollection>(
                ServerEnvironment.GetBasePersistenceUrl() + SYNC_PATH, batch, decks => HandleCompletion(true, decks), HandleFailure);
            // Each request carries its batch's identifier in a header.
            request.HeaderProviders.Add(new BatchIdentifierWebRequestHeaderProvider(batch.BatchIdentifier));
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            WebRequestProcessor.Process(request);
        }

        /// <summary>
        /// Logs the error on the PERSISTENCE channel and reports completion as failed, with no
        /// server data.
        /// </summary>
        private void HandleFailure(ServerErrorResponseDto serverErrorResponseDto)
        {
            CommandLogger.LogDebug("PERSISTENCE", "[SyncDecksCommand] HandleFailure: " + serverErrorResponseDto);
            HandleCompletion(false, null);
        }

        protected override void TakeServerData(PlayerDeckCollection decksFromServer)
        {
            // The server's collection is taken whole, dropping the local list.
            // LocalPlayerDeckProvider reads the holder on each access, so it shows these decks
            // next.
            DecksHolder.SetLocalDecks(decksFromServer);
            DecksPersister.Write(decksFromServer);
        }
    }
}
