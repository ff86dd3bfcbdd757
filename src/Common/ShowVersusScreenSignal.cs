/*
 * Strange signal with no payload, used to show the versus screen.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ShowVersusScreenSignal : Signal
	{
	}
}
