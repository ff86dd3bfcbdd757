/*
 * Strange signal with no payload, used once the zombie HQ unlock sequence is shown.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ZombieHqUnlockSequenceShownSignal : Signal
	{
	}
}
