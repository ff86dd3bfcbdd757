using System.Collections.Generic;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// One server request as WebRequestProcessor sends it. A request that gets no answer or a 5xx
    /// answer is sent again up to RetryCount times, RetryWaitTimeSeconds apart.
    /// </summary>
    public class WebRequest
    {
        public string Url;
        public bool IsPost;
        public string RequestBody = string.Empty;
        public bool DontUseUnity;
        public int RetryCount = 2;
        public float RetryWaitTimeSeconds = 2f;
        public WebRequestResponseHandler ResponseHandler;
        public readonly List<WebRequestHeaderProvider> HeaderProviders = new List<WebRequestHeaderProvider>();
    }
}
