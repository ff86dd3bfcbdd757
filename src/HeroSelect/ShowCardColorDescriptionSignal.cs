/*
 * Signal carrying a single CardColor value to its listeners.
 */
using BravoNor.Engine.Components;
using strange.extensions.signal.impl;

namespace BravoNor.HeroSelect
{
	public class ShowCardColorDescriptionSignal : Signal<CardColor>
	{
	}
}
