/*
 * Signal carrying two int values to its listeners.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class RecordPveEloUpdateSignal : Signal<int, int>
    {

    }
}
