// Stand-in for NimbleBridge_Network, the Nimble SDK's network-status bridge: this machine's loopback game server is always reachable, so it reports online over WiFi unless a test sets another status.
public class NimbleBridge_Network
{
    /// <summary>
    /// The game reads the online-over-WiFi state under several names; they are one value here.
    /// </summary>
    public enum NimbleBridge_Network_Status
    {
        NotReachable = 0,
        ReachableViaWiFi = 1,
        eNimbleBridge_Network_ReachableWiFi = ReachableViaWiFi,
        AVAILBLE_WIFI = ReachableViaWiFi,
        Online = ReachableViaWiFi,
        NimbleBridge_Network_Status_OnLine = ReachableViaWiFi,
        NimbleBridge_Network_Status_Online_HasInternet = ReachableViaWiFi,
        Connected = ReachableViaWiFi,
        OK = ReachableViaWiFi,
        ReachableViaWWAN = 2,
        ReachableViaCarrierDataNetwork = ReachableViaWWAN
    }

    private static NimbleBridge_Network_Status Status = NimbleBridge_Network_Status.ReachableViaWiFi;

    public static NimbleBridge_Network_Status GetStatus()
    {
        return Status;
    }

    /// <summary>
    /// Only a test's own call reports another connection (a device on a cellular network).
    /// </summary>
    public static void SetStatusByTest(NimbleBridge_Network_Status status)
    {
        Status = status;
    }
}
