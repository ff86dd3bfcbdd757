/*
 * Strange signal whose Dispatch passes a single int to every listener.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    public class LaneBecamePlayableOpponentLocationSignal : Signal<int>
    {
    }
}
