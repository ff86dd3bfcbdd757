/*
 * Signal carrying three int values, passed to listeners in dispatch order.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class RecordCardRewardChoiceSelectionSignal : Signal<int, int, int>
    {
    }
}
