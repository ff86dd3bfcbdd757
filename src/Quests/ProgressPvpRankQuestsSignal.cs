/*
 * Signal that carries a single int payload and declares no members of its own.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Quests
{
    public class ProgressPvpRankQuestsSignal : Signal<int>
    {
    }
}
