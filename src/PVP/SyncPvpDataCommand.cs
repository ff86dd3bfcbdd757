/*
 * Posts the local PvpData to the persistence server's v1/pvp/sync endpoint with auth and version
 * headers, then stores the PvpData the server answers with as the local standing. The outcome,
 * success or failure, goes to SyncRequest.OnCompletion.
 */
using BravoNor.Application;
using BravoNor.Engine.Dtos;
using BravoNor.Identity;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;

namespace BravoNor.PVP
{
    /// <summary>
    /// Sends the local PvP standing to the persistence server and keeps the server's answer as the
    /// local standing.
    /// </summary>
    public class SyncPvpDataCommand : TimedCommand
    {
        [Inject] public SyncRequest SyncRequest { private get; set; }

        [Inject] public PvpDataService PvpDataService { private get; set; }

        [Inject] public ServerEnvironment ServerEnvironment { private get; set; }

        [Inject] public WebRequestFactory WebRequestFactory { private get; set; }

        [Inject] public WebRequestProcessor WebRequestProcessor { private get; set; }

        protected override void OnExecute()
        {
            // Keeps the command alive past OnExecute until HandleSuccess or HandleFailure calls
            // Release.
            Retain();
            var request = WebRequestFactory.CreateSerializedJsonPostRequest<PvpData, PvpData>(
                ServerEnvironment.GetBasePersistenceUrl() + "v1/pvp/sync", PvpDataService.GetPvpData(), HandleSuccess, HandleFailure);
            // The headers are added before Process sends the request.
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            WebRequestProcessor.Process(request);
        }

        private void HandleSuccess(PvpData fromServer)
        {
            // The server's answer is stored before completion is reported.
            PvpDataService.UpdatePvpData(fromServer);
            SyncRequest.OnCompletion(true);
            Release();
        }

        private void HandleFailure(ServerErrorResponseDto error)
        {
            CommandLogger.LogDebug("PVP", "[SyncPvpDataCommand] HandleFailure: " + error);
            // On failure the local data is left as it was.
            SyncRequest.OnCompletion(false);
            Release();
        }
    }
}
