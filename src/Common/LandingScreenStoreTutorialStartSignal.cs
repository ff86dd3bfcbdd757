/*
 * Strange signal with no payload, used to start the landing screen store tutorial.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class LandingScreenStoreTutorialStartSignal : Signal
	{
	}
}
