/*
 * Parameterless signal type; listeners receive no payload when it is dispatched.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class GameEndedSignal : Signal
    {
    }
}
