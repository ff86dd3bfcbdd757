/*
 * Strange signal with no payload, used to start the zombie HQ unlock sequence.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ZombieHqUnlockSequenceStartSignal : Signal
	{
	}
}
