/*
 * Supplies the device ID as a string.
 */
namespace BravoNor.Utilities
{
    public interface DeviceInfoProvider
    {
        string GetDeviceId();
    }
}
