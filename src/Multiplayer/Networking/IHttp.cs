using System.Collections.Generic;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Sends one HTTP request a call; the delegate gets the status code (0 when no answer came)
    /// and the body text, on the main thread.
    /// </summary>
    public interface IHttp
    {
        Cancelable Get(string url, HttpResponseDelegate responseDelegate);

        Cancelable Get(string url, HttpResponseDelegate responseDelegate, Dictionary<string, string> headers);

        Cancelable Post(string url, string body, HttpResponseDelegate responseDelegate);

        Cancelable Post(string url, string body, HttpResponseDelegate responseDelegate, Dictionary<string, string> headers);
    }
}
