/*
 * Exposes one read-write bool flag that switches throttle cheats on or off.
 */
using BravoNor.Game;

namespace BravoNor.Cheats {
	public interface ThrottleCheatEnabledProvider
	{
		bool ThrottleCheatEnabled { get; set; }
	}
}
