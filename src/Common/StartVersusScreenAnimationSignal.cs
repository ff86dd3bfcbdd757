/*
 * Strange signal with no payload, used to start the versus screen animation.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class StartVersusScreenAnimationSignal : Signal
	{
	}
}
