/*
 * A signal whose dispatch hands one TopHudConfig to each listener.
 */
using strange.extensions.signal.impl;

namespace BravoNor.UI
{
	public class ApplyTopHudConfigSignal : Signal<TopHudConfig> {}
}
