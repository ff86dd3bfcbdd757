/*
 * Carries the packs to show; the inventory initialize command dispatches it.
 */
using strange.extensions.signal.impl;

namespace BravoNor.PackOpening
{
    public class ShowPackOpeningScreenSignal : Signal<PackOpeningScreenConfig>
    {
    }
}
