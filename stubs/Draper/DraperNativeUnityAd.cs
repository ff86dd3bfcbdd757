// Stand-in for LanroNix.DraperClient.DraperNativeUnityAd, one native ad served by the Draper ad service: its payload (JSON) and its install-tracking URL.
namespace LanroNix.DraperClient
{
    public class DraperNativeUnityAd
    {
        public string installTrackUrl;

        private readonly string Payload;

        public DraperNativeUnityAd(string payload, string installTrackUrl)
        {
            Payload = payload;
            this.installTrackUrl = installTrackUrl;
        }

        public string GetPayload()
        {
            return Payload;
        }
    }
}
