/*
 * Signal carrying one currency change event that is to be sent.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusGameCurrencyEventSignal : Signal<CopernicusGameCurrencyEvent>
    {
    }
}
