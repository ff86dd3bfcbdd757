using strange.extensions.signal.impl;

namespace BravoNor.Cheats
{
	/// <summary>
	/// Asks for the player to be reset to a new player.
	/// </summary>
	public class ResetPlayerSignal : Signal
	{
	}
}
