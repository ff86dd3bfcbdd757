/*
 * Strange signal that carries one string payload, named for the cheat purchase flow selector.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
	public class ShowCheatPurchaseFlowSelectorSignal : Signal<string>
	{
	}
}
