/*
 * Generates a new session id, returns it as a string, and reports the launch type as a string.
 */
namespace BravoNor.Common {
	public interface SessionInfoProvider
	{
		void GenerateNewSessionID();

		string GetSessionID();

		string GetLaunchType();
	}
}
