/*
 * Callback that receives an HTTP status code and the response body text.
 */
namespace BravoNor.Multiplayer.Networking
{
    public delegate void HttpResponseDelegate(int responseCode, string text);
}
