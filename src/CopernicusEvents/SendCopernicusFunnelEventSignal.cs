/*
 * Signal carrying one funnel step event that is to be sent.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusFunnelEventSignal : Signal<CopernicusFunnelEvent>
    {
    }
}
