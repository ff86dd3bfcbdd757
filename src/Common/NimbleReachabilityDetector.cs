namespace BravoNor.Common
{
    /// <summary>
    /// The network state as the Nimble SDK reports it.
    /// </summary>
    public class NimbleReachabilityDetector : IReachabilityDetector
    {
        [Inject]
        public NimbleNetwork NimbleNetwork { private get; set; }

        public bool IsOnWifi
        {
            get { return NimbleNetwork.IsNetworkWifi(); }
        }

        public bool IsOnline
        {
            get { return NimbleNetwork.GetNetworkStatus() != NimbleBridge_Network.NimbleBridge_Network_Status.NotReachable; }
        }
    }
}
