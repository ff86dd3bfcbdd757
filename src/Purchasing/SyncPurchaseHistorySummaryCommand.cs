/*
 * Fetches the player's purchase history summary from the server, stores it locally and reports the
 * outcome through the injected SyncRequest. OnExecute checks network status first; without
 * internet it reports false right away and never retains. Otherwise it retains and sends a JSON
 * GET with auth and version headers to the playerInfo endpoint. Each reply path reports to
 * SyncRequest and then releases, and the success path updates PurchaseHistoryProvider before
 * reporting true.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Cheats;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Identity;
using BravoNor.NetworkRequest;
using BravoNor.Multiplayer.Networking;
using BravoNor.Engine.Utilities;

namespace BravoNor.Purchasing
{
    public class SyncPurchaseHistorySummaryCommand : TimedCommand
    {
        [Inject]
        public PurchaseHistoryProvider PurchaseHistoryProvider { private get; set; }
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }
        [Inject]
        public NimbleNetwork NimbleNetworkWrapper { private get; set; }
        [Inject]
        public SyncRequest SyncRequest { private get; set; }
        [Inject]
        public ServerEnvironment ServerEnvironment { private get; set; }
        [Inject]
        public WebRequestFactory WebRequestFactory { private get; set; }
        [Inject]
        public WebRequestProcessor WebRequestProcessor { private get; set; }

        protected override void OnExecute()
        {
            ChannelLogger.LogDebug(LogChannels.PERSISTENCE, "[SyncPurchaseHistorySummaryCommand] Execute");
            if (IsOffline())
            {
                ChannelLogger.LogDebug(LogChannels.PERSISTENCE, "[SyncPurchaseHistorySummaryCommand] Offline");
                // Returns before Retain, so this path has no Release to pair with.
                SyncRequest.OnCompletion(false);
                return;
            }
            Retain();
            DoSync();
        }

        private void DoSync()
        {
            var url = GenerateUrl();
            // The reply is parsed as PlayerInfoSummaryDto, and only its PurchaseHistorySummary is
            // used, in HandleSuccess.
            var request = WebRequestFactory.CreateSerializedJsonGetRequest<PlayerInfoSummaryDto>(url, HandleSuccess, HandleFailure);
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            WebRequestProcessor.Process(request);
        }

        private void HandleFailure(ServerErrorResponseDto serverErrorResponseDto)
        {
            ChannelLogger.LogDebug(LogChannels.PERSISTENCE, "[SyncPurchaseHistorySummaryCommand] HandleFailure: " + serverErrorResponseDto);
            SyncRequest.OnCompletion(false);
            Release();
        }

        private void HandleSuccess(PlayerInfoSummaryDto fromServer)
        {
            ChannelLogger.LogVerbose(LogChannels.PERSISTENCE, "[SyncPurchaseHistorySummaryCommand] HandleSuccess received " + fromServer);
            // Local history is updated before OnCompletion(true), so whatever the completion
            // triggers sees the new summary.
            PurchaseHistoryProvider.UpdateLocalHistory(fromServer.PurchaseHistorySummary);
            SyncRequest.OnCompletion(true);
            ChannelLogger.LogDebug(LogChannels.PERSISTENCE, "[SyncPurchaseHistorySummaryCommand] HandleSuccess done");
            Release();
        }

        private string GenerateUrl()
        {
            // The path is appended to the base URL with no separator added.
            return string.Format("{0}v1/playerInfo", ServerEnvironment.GetBasePersistenceUrl());
        }

        private bool IsOffline()
        {
            // Any status other than online-with-internet counts as offline, so an
            // online-without-internet status also skips the request.
            return NimbleBridge_Network.NimbleBridge_Network_Status.NimbleBridge_Network_Status_Online_HasInternet != NimbleNetworkWrapper.GetNetworkStatus();
        }
    }
}
