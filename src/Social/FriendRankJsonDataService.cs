/*
 * Sends the given JSON as a POST to the friend-rank endpoint under the persistence base URL and
 * passes either the response string or the error to the callbacks.
 */
using System;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;

namespace BravoNor.Social
{
    /// <summary>
    /// Asks the persistence server for friends' ranks, JSON in and out.
    /// </summary>
    public class FriendRankJsonDataService
    {
        [Inject] public ServerEnvironment ServerEnvironment { private get; set; }

        [Inject] public WebRequestFactory WebRequestFactory { private get; set; }

        [Inject] public WebRequestProcessor WebRequestProcessor { private get; set; }

        public virtual void FetchRanks(string requestJson, Action<string> onSuccess, Action<ServerErrorResponseDto> onFailure)
        {
            // The request is made by the string GET factory and then switched to POST with the
            // body set; both header sets are added before the processor takes it.
            WebRequest request = WebRequestFactory.CreateStringGetRequest(ServerEnvironment.GetBasePersistenceUrl() + "v1/pvp/friendRanks", onSuccess, onFailure);
            request.IsPost = true;
            request.RequestBody = requestJson;
            WebRequestFactory.AddAuthTokenHeaders(request);
            WebRequestFactory.AddVersionsHeaders(request);
            WebRequestProcessor.Process(request);
        }
    }
}
