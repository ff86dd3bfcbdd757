/*
 * Reports the network status enum and whether the current connection is Wi-Fi.
 */
namespace BravoNor.Common {
	public interface NimbleNetwork
	{
		global::NimbleBridge_Network.NimbleBridge_Network_Status GetNetworkStatus();

		bool IsNetworkWifi();
	}
}
