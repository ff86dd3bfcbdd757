/*
 * Strange signal with no payload, used when the win or loss screen is dismissed.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class YouWonLostScreenDismissedSignal : Signal
	{
	}
}
