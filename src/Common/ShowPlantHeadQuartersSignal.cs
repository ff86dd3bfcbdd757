/*
 * Strange signal with no payload, used to show the plant headquarters.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ShowPlantHeadQuartersSignal : Signal
	{
	}
}
