/*
 * Signal carrying one session start event that is to be sent.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusSessionStartEventSignal : Signal<CopernicusSessionStartEvent>
    {
    }
}
