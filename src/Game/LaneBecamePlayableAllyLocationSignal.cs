/*
 * A Strange signal carrying one int to its listeners on Dispatch.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    public class LaneBecamePlayableAllyLocationSignal : Signal<int>
    {
    }
}
