/*
 * Signal carrying one CopernicusFuQuestEvent to its listeners when dispatched.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusFuQuestEventSignal : Signal<CopernicusFuQuestEvent>
    {
    }
}
