/*
 * Declares a signal with no payload; dispatching it passes no arguments to listeners.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Draper
{
	public class RateUsAdClickedSignal: Signal {}
}
