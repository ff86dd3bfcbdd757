/*
 * A signal with no parameters, so Dispatch sends its listeners no data.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Progression
{
    public class ResetFunnelProgressSignal : Signal
    {
    }
}
