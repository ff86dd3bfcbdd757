/*
 * Logs a custom event by number and name, with its parameters given as an ordered string array.
 */
namespace BravoNor.Common
{
	public interface NimbleCustomEventLoggerInterface
	{
		void LogEvent(int eventNumber, string eventName, string[] orderedParameters);
	}
}
