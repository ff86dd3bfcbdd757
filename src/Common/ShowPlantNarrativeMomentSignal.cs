/*
 * Strange signal with no payload, used to show the plant narrative moment.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ShowPlantNarrativeMomentSignal : Signal
	{
	}
}
