using System;
using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    /// <summary>
    /// Runs the work after a match that the game over screens do not wait for; the action runs
    /// when it is done.
    /// </summary>
    public class RunPostGameServerInteractionsSignal : Signal<Action>
    {
    }
}
