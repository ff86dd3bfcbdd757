/*
 * A signal whose payload is the overlay config: which cards to show, where to start, and whether
 * crafting and wrapping are on.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CardInspection
{
    public class ShowCardInspectionOverlaySignal : Signal<CardInspectionOverlayConfig>
    {
    }
}
