/*
 * Signal carrying one string; the ad action handler dispatches it with an OpenScreen action's
 * argument.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Draper
{
    public class ShowScreenSignal : Signal<string>
    {
    }
}
