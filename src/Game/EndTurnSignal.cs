using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    /// <summary>
    /// The local player presses the fight button to end the phase.
    /// </summary>
    public class EndTurnSignal : Signal
    {
    }
}
