/*
 * Thin wrapper over the Nimble network bridge; Wi-Fi means exactly the ReachableViaWiFi status.
 */
namespace BravoNor.Common
{
    public class NimbleNetworkWrapper : NimbleNetwork
    {
        public NimbleBridge_Network.NimbleBridge_Network_Status GetNetworkStatus()
        {
            return NimbleBridge_Network.GetStatus();
        }

        public bool IsNetworkWifi()
        {
            return GetNetworkStatus() == NimbleBridge_Network.NimbleBridge_Network_Status.ReachableViaWiFi;
        }
    }
}
