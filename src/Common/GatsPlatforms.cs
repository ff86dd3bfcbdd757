/*
 * Lists the platforms in lowercase, so ToString yields exactly android or ios.
 */
namespace BravoNor.Common {
	public enum GatsPlatforms
	{
		android,
		ios
	}
}
