/*
 * Signal carrying a tracker screen value and a string at transition start.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class UIBehaviorTransitionStartSignal : Signal<UIBehaviorTransitionTrackerScreen, string>
    {
    }
}
