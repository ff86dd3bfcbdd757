/*
 * Carries FadeStateValues to FadeLayersViewMediator, which passes them to the fade overlays.
 */
using strange.extensions.signal.impl;

namespace BravoNor.UI
{
	public class SetFadeStateSignal : Signal<FadeStateValues> {}
}
