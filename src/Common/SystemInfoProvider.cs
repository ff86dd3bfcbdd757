/*
 * Returns the operating system version and the device model as strings.
 */
namespace BravoNor.Common
{
	public interface SystemInfoProvider
	{
		string GetOperatingSystemVersion();

		string GetDeviceModel();
	}
}
