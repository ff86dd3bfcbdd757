using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// The shared gameplay event is complete and is to be sent.
    /// </summary>
    public class SendCopernicusGameplayEventSignal : Signal
    {
    }
}
