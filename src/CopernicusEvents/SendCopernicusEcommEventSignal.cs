/*
 * Signal carrying one e-commerce event to its listeners.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusEcommEventSignal : Signal<CopernicusEcommEvent>
    {

    }
}
