/*
 * Carries a ShakeScreenType; its name becomes the animator trigger.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    public class ShakeScreenSignal : Signal<ShakeScreenType> { }
}
