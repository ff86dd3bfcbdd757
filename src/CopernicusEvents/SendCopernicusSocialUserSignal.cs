/*
 * Signal through which the social user tracker delivers completed events.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusSocialUserSignal : Signal<CopernicusSocialUserEvent>
    {
    }
}
