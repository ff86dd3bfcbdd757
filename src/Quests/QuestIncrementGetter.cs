/*
 * Declares the kinds of quest increment and the interface that turns a game Effect into the amount
 * by which a quest advances.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Quests.QuestConstraints;

namespace BravoNor.Quests
{
    public enum QuestIncrementType
    {
        SingleEvent,
        DamageDone,
        SunSpent,
        HealAmount,
        SunGained,
        AmtCrafted
    }

    public interface QuestIncrementGetter
    {
        int GetIncrement(Engine.Effect effect);
    }
}
