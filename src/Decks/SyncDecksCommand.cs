using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.Identity;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;

namespace BravoNor.Decks
{
    /// <summary>
    /// Sends the unsynced deck changes to the server, keeping them in the sync-in-progress file
    /// until the server accepts them, then takes the server's decks as the local ones.
    /// </summary>
    public class SyncDecksCommand : HeroesCommand
    {
        private const string SYNC_PATH = "v1/decks/sync";

        [Inject] public SyncRequest SyncRequest { private get; set; }
        [Inject] public DecksHolder DecksHolder { private get; set; }
        [Inject] public DecksDeltaHolder DecksDeltaHolder { private get; set; }
        [Inject] public ISyncDecksSanitizer SyncDecksSanitizer { private get; set; }
        [Inject] public LocalPlayerDecksPersister DecksPersister { private get; set; }
        [Inject] public LocalPlayerDecksDeltaPersister DecksDeltaPersister { private get; set; }
        [Inject] public LocalPlayerDecksSyncPersister SyncPersister { private get; set; }
        [Inject] public WebRequestProcessor WebRequestProcessor { private get; set; }
        [Inject] public WebRequestFactory WebRequestFactory { private get; set; }
        [Inject] public ServerEnvironment ServerEnvironment { private get; set; }
        [Inject] public GuidGenerator GuidGenerator { private get; set; }
        [Inject] public ChannelLogger ChannelLogger { private get; set; }

        public override void Execute()
        {
            if (SyncRequest.LevelRequired == SyncLevelRequired.IfNecessary && !SyncPersister.FileExists()
                && !DecksDeltaHolder.NeedsSync())
            {
                ChannelLogger.LogDebug("PERSISTENCE", "[SyncDecksCommand] Nothing to sync");
                SyncRequest.OnCompletion(false);
                return;
            }

            Retain();
            DoSync();
        }

        private void DoSync()
        {
            bool syncFileAlreadyExisted = SyncPersister.FileExists();
            PlayerDeckCollection batch = SyncPersister.LoadOrCreate();
            if (syncFileAlreadyExisted && batch.BatchIdentifier == null)
            {
                batch.BatchIdentifier = GuidGenerator.GenerateGuid();
                SyncPersister.Write(batch);
            }

            if (!syncFileAlreadyExisted)
            {
                batch = DecksDeltaHolder.GetLocalPlayerDeckDeltas();
                SyncDecksSanitizer.Sanitize(batch);
                batch.BatchIdentifier = GuidGenerator.GenerateGuid();
                SyncPersister.Write(batch);
                DecksDeltaHolder.ClearLocalDeckDeltas();
                DecksDeltaPersister.Write(DecksDeltaHolder.GetLocalPlayerDeckDeltas());
            }

            var request = WebRequestFactory.CreateSerializedJsonPostRequest<PlayerDeckCollection, PlayerDeckCollection>(
                ServerEnvironment.GetBasePersistenceUrl() + SYNC_PATH, batch, HandleSuccess, HandleFailure);
            request.HeaderProviders.Add(new BatchIdentifierWebRequestHeaderProvider(batch.BatchIdentifier));
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            WebRequestProcessor.Process(request);
        }

        private void HandleFailure(ServerErrorResponseDto serverErrorResponseDto)
        {
            ChannelLogger.LogDebug("PERSISTENCE", "[SyncDecksCommand] HandleFailure: " + serverErrorResponseDto);
            SyncRequest.OnCompletion(false);
            Release();
        }

        private void HandleSuccess(PlayerDeckCollection decksFromServer)
        {
            SyncPersister.Delete();
            if (DecksDeltaHolder.NeedsSync())
            {
                DoSync();
                return;
            }

            DecksHolder.SetLocalDecks(decksFromServer);
            DecksPersister.Write(decksFromServer);
            SyncRequest.OnCompletion(true);
            Release();
        }
    }
}
