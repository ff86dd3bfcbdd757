using BravoNor.Progression;
using strange.extensions.signal.impl;

namespace BravoNor.PVE
{
	/// <summary>
	/// Asks for the player's wins and losses on one PvE node to be cleared.
	/// </summary>
	public class ClearProgressionNodeProgressSignal : Signal<ProgressionNode>
	{
	}
}
