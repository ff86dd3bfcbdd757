using BravoNor.Common;

namespace BravoNor.Utilities
{
    /// <summary>
    /// The device is identified by the install's unique device id.
    /// </summary>
    public class UnityDeviceInfoProvider : DeviceInfoProvider
    {
        [Inject]
        public UniqueDeviceIdentifierProvider UniqueDeviceIdentifierProvider { private get; set; }

        public string GetDeviceId()
        {
            return UniqueDeviceIdentifierProvider.GetUniqueDeviceId();
        }
    }
}
