/*
 * Turns the ping request's result into callbacks. On success it ignores the response body and
 * reports a PingStats holding only the elapsed time from the shared Stopwatch under PingTime. On
 * error it passes the server error DTO straight to OnError.
 */
using System;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;
using BravoNor.Utilities;

namespace BravoNor.Matchmaking
{
    public class PingResponseHandler : WebRequestResponseHandler
    {
        private readonly Stopwatch Watch;
        private readonly PingStatsHandler OnSuccess;
        private readonly Action<ServerErrorResponseDto> OnError;

        public PingResponseHandler(Stopwatch watch, PingStatsHandler onSuccess, Action<ServerErrorResponseDto> onError)
        {
            Watch = watch;
            OnSuccess = onSuccess;
            OnError = onError;
        }

        public void HandleSuccessResponse(string responseBody)
        {
            var pingStats = new PingStats();
            pingStats.Stats.Add(PingStats.PINGTIME_KEY, Watch.GetElapsedTime());
            OnSuccess(pingStats);
        }

        public void HandleErrorResponse(ServerErrorResponseDto errorDto)
        {
            OnError(errorDto);
        }
    }
}
