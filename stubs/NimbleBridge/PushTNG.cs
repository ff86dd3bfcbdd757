// Stand-in for NimbleBridge.PushTNG, the Nimble SDK's push notification facade: the callbacks it reports through.
namespace NimbleBridge
{
    public class PushTNG
    {
        public delegate void OnRegistrationSuccessDelegate(int statusCode, string message);
        public delegate void OnConnectionErrorDelegate(int statusCode, string message);
        public delegate void OnTrackingSuccessDelegate(int statusCode, string message);
        public delegate void OnGetInAppSuccessDelegate(int statusCode, string message);
    }
}
