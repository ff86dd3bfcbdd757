/*
 * Signal type dispatched with a single bool argument.
 */
using BravoNor.Application;
using BravoNor.Quests;
using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    public class ShowPostGameFinalScreenSignal : Signal<bool>
    {
    }
}
