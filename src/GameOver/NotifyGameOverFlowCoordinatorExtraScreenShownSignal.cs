using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    /// <summary>
    /// A screen was opened on top of the game-over flow.
    /// </summary>
    public class NotifyGameOverFlowCoordinatorExtraScreenShownSignal : Signal
    {
    }
}
