using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    /// <summary>
    /// A screen opened during the game-over flow was closed.
    /// </summary>
    public class NotifyGameOverFlowCoordinatorExtraScreenClosedSignal : Signal { }
}
