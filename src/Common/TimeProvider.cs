/*
 * Supplies two float clocks: unscaled time and real time since startup.
 */
namespace BravoNor.Common
{
	public interface TimeProvider
	{
		float GetUnscaledTime();

		float GetRealTimeSinceStartup();
	}
}
