/*
 * Parameterless signal that QuestWebRedeemer dispatches after a redemption batch finishes.
 */
using BravoNor.Game;
using strange.extensions.signal.impl;

namespace BravoNor.Quests
{
    public class QuestRedemptionCompletedSignal : Signal
    {
    }
}
