/*
 * Passes the two identifiers straight through from the Nimble Synergy environment component,
 * fetching the component on each call.
 */
namespace BravoNor.Common
{
    public class NimbleSynergyEnvironmentWrapper : NimbleSynergyEnvironment
    {
        public string GetEaDeviceId()
        {
            return NimbleBridge_SynergyEnvironment.GetComponent().GetEADeviceID();
        }

        public string GetSynergyId()
        {
            return NimbleBridge_SynergyEnvironment.GetComponent().GetSynergyID();
        }
    }
}
