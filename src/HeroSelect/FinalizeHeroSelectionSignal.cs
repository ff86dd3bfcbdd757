/*
 * Parameterless signal type with no payload; listeners receive only the event.
 */
using strange.extensions.signal.impl;

namespace BravoNor.HeroSelect
{
	public class FinalizeHeroSelectionSignal : Signal
	{
	}
}
