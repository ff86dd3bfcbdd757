/*
 * Signal carrying a tracker screen value and a string at transition end.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CopernicusEvents
{
    public class UIBehaviorTransitionEndSignal : Signal<UIBehaviorTransitionTrackerScreen, string>
    {
    }
}
