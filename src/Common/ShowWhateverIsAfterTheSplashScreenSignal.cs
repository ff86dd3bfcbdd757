/*
 * Strange signal with no payload, used to show what follows the splash screen.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ShowWhateverIsAfterTheSplashScreenSignal : Signal
	{
	}
}
