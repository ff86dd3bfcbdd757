using System.Collections.Generic;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// Adds its headers each time the request is sent.
    /// </summary>
    public interface WebRequestHeaderProvider
    {
        void AddHeaders(Dictionary<string, string> headerDictionary);
    }
}
