/*
 * Strange signal with no payload, used when a node is selected for play.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class NodeSelectedForPlaySignal : Signal
	{
	}
}
