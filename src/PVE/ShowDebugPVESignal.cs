using strange.extensions.signal.impl;

namespace BravoNor.PVE
{
	/// <summary>
	/// Opens the debug map of every PvE node.
	/// </summary>
	public class ShowDebugPVESignal : Signal
	{
	}
}
