/*
 * Exposes two read-only connectivity flags: whether the device is on Wi-Fi and whether it is
 * online.
 */
namespace BravoNor.Common
{
	public interface IReachabilityDetector
	{
		bool IsOnWifi { get; }

		bool IsOnline { get; }
	}
}
