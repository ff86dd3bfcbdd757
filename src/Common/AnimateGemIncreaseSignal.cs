/*
 * Carries the integer delta added to the gem counter's animation target.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    public class AnimateGemIncreaseSignal : Signal<int>
    {
    }
}
