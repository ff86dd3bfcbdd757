/*
 * Talks to the persistence server about inventory: one call clears unviewed packs, the other syncs
 * a delta. Each request is built by WebRequestFactory against ServerEnvironment's base persistence
 * URL and given auth-token and version headers. It is then handed to WebRequestProcessor, and the
 * caller learns the outcome only through its onCompletion callback. Sync converts the delta to a
 * DTO before sending and, on success, converts the server's DTO back to a PlayerInventory.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Dtos;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using System;
using BravoNor.Engine.Data;

namespace BravoNor.Inventory
{
    public class RemotePlayerInventoryService : PlayerInventoryService
    {
        /// <summary>
        /// Appended to the base persistence URL by plain concatenation, with no separator added.
        /// </summary>
        private const string SYNC_PATH = "v1/inventory/sync";
        private const string MARK_PACKS_OPENED_PATH = "v1/inventory/clearUnviewedPacks";

        [Inject] public WebRequestProcessor WebRequestProcessor { private get; set; }
        [Inject] public WebRequestFactory WebRequestFactory { private get; set; }
        [Inject] public ServerEnvironment ServerEnvironment { private get; set; }
        [Inject] public PlayerInventoryDtoTranslator PlayerInventoryDtoTranslater { private get; set; }
        [Inject] public ChannelLogger ChannelLogger { private get; set; }
        
        public void MarkPacksOpened(Action<bool> onCompletion)
        {
            ChannelLogger.LogDebug("INV", "[RemotePlayerInventoryService] MarkPacksOpened");
            
            WebRequest request = WebRequestFactory.CreateStringPostRequest(
                ServerEnvironment.GetBasePersistenceUrl() + MARK_PACKS_OPENED_PATH,
                    () =>
                    {
                        ChannelLogger.LogDebug("INV", "[RemotePlayerInventoryService] MarkPacksOpened succeeded");
                        // Any success reports true; no response body is read.
                        onCompletion.Invoke(true);
                    },
                    (ServerErrorResponseDto serverError) =>
                    {
                        ChannelLogger.LogDebug("INV", "[RemotePlayerInventoryService] MarkPacksOpened failed: " + serverError);
                        // The error is only logged; the caller receives just false.
                        onCompletion.Invoke(false);
                    });
            // The headers are added after the request is built and before Process, so they are
            // sent with it.
            WebRequestFactory.AddAuthTokenHeaders(request);            
            WebRequestFactory.AddVersionsHeaders(request);            
            WebRequestProcessor.Process(request);
        }

        /// <summary>
        /// Posts the delta under its batch id; the server answers with the whole inventory.
        /// </summary>
        public void SyncInventory(PlayerInventory delta, Action<bool, PlayerInventory> onCompletion)
        {
            WebRequest request = WebRequestFactory.CreateSerializedJsonPostRequest<PlayerInventoryDto, PlayerInventoryDto>(
                ServerEnvironment.GetBasePersistenceUrl() + SYNC_PATH, PlayerInventoryDtoTranslater.ToDto(delta),
                dto => OnSuccess(dto, onCompletion), error => OnFailure(error, onCompletion));
            // The batch identifier is taken from the delta itself, so each delta sends its own id.
            request.HeaderProviders.Add(new BatchIdentifierWebRequestHeaderProvider(delta.BatchIdentifier));
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            WebRequestProcessor.Process(request);
        }
        
        private void OnFailure(ServerErrorResponseDto serverErrorResponseDto, Action<bool, PlayerInventory> onCompletion)
        {
            ChannelLogger.LogDebug("INV", "[RemotePlayerInventoryService] OnFailure: \n" + serverErrorResponseDto);
            // On failure the inventory argument is null, so callers must check the flag before
            // using it.
            onCompletion.Invoke(false, null);
        }

        private void OnSuccess(PlayerInventoryDto playerInventoryFromServer, Action<bool, PlayerInventory> onCompletion)
        {
            ChannelLogger.LogDebug("INV", "[RemotePlayerInventoryService] OnSuccess");
            // The translated inventory is only passed to the callback; nothing here stores it in a
            // holder.
            PlayerInventory playerInventory = PlayerInventoryDtoTranslater.FromDto(playerInventoryFromServer);
            onCompletion.Invoke(true, playerInventory);
        }
    }
}
