using strange.extensions.signal.impl;

namespace BravoNor.Core.Animation
{
    /// <summary>
    /// Shows or hides the "AI is thinking" indicator.
    /// </summary>
    public class ShowAiProgressIndicatorSignal : Signal<bool>
    {
    }
}
