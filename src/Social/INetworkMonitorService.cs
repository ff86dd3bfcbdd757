/*
 * Starts and stops a network monitor; neither call returns a result.
 */
namespace BravoNor.Social
{
    public interface INetworkMonitorService
    {
        void StartMonitor();

        void StopMonitor();
    }
}
