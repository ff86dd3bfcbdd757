/*
 * Signal carrying an array of deck data and a string.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class RecordDecksForMetricsSignal : Signal<Core.Utilities.DeckData[], string>
    {
    }
}
