/*
 * Strange signal with no payload, used when the headquarters view has loaded.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class HeadQuartersViewLoadedSignal : Signal
	{
	}
}
