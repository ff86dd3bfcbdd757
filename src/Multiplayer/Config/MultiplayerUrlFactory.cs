namespace BravoNor.Multiplayer.Config
{
    /// <summary>
    /// The base URL of the multiplayer (matchmaking and match) server, and the URLs of its paths.
    /// </summary>
    public class MultiplayerUrlFactory
    {
        private string BaseUrl;

        public void SetUrl(string baseUrl)
        {
            BaseUrl = baseUrl;
        }

        public string GetBaseUrl()
        {
            return BaseUrl;
        }

        public string GetUrl(string path)
        {
            return BaseUrl.TrimEnd('/') + "/" + path;
        }
    }
}
