/*
 * Signal carrying a screen and its target layer index to LayersViewMediator.
 */
using strange.extensions.signal.impl;

namespace BravoNor.UI
{
    public class AddScreenToLayerSignal : Signal<ScreenToLayerValues> { }
}
