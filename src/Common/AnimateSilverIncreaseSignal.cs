using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    /// <summary>
    /// Carries the silver amount to add to the counter's animated target.
    /// </summary>
    public class AnimateSilverIncreaseSignal : Signal<int>
    {
    }
}
