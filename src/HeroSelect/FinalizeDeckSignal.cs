/*
 * Parameterless signal type; it carries no data, only the event itself.
 */
using strange.extensions.signal.impl;

namespace BravoNor.HeroSelect
{
	public class FinalizeDeckSignal : Signal
	{
	}
}
