/*
 * Strange signal with no payload, used to mark that card rewarding finished.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class CardRewardingCompleteSignal : Signal
	{
	}
}
