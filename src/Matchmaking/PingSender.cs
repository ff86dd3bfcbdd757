/*
 * Sends to an endpoint and reports stats on success or a server error DTO on failure.
 */
using BravoNor.Engine.Dtos;

namespace BravoNor.Matchmaking
{
    public interface PingSender
    {
        void Send(string endpoint, PingStatsHandler onComplete, System.Action<ServerErrorResponseDto> onError);
    }
}
