using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Gets exactly one of the two calls for each processed request.
    /// </summary>
    public interface WebRequestResponseHandler
    {
        void HandleSuccessResponse(string responseBody);

        void HandleErrorResponse(ServerErrorResponseDto errorDto);
    }
}
