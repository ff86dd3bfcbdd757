using BravoNor.Common;

namespace BravoNor.Utilities
{
    /// <summary>
    /// The device is identified by the install's unique device id.
    /// </summary>
    public class UnityDeviceInfoProvider : DeviceInfoProvider
    {
        private readonly UniqueDeviceIdentifierProvider UniqueDeviceIdentifierProvider = new UnityUniqueDeviceIdentifierProvider();

        public string GetDeviceId()
        {
            return UniqueDeviceIdentifierProvider.GetUniqueDeviceId();
        }
    }
}
