/*
 * Supplies the auth token currently in use for requests.
 */
namespace BravoNor.Multiplayer.Identity
{
    public interface AuthTokenProvider
    {
        string GetCurrentAuthToken();
    }
}
