using strange.extensions.signal.impl;

namespace BravoNor.PVE
{
	/// <summary>
	/// Asks for the player's wins and losses on every PvE node to be cleared.
	/// </summary>
	public class ClearPlayerProgressSignal : Signal
	{
	}
}
