/*
 * A named quest constraint that converts itself into an EffectComparer.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Data;

namespace BravoNor.Quests.QuestConstraints
{
    public interface EffectConstraintData : QuestConstraintData
    {
        EffectComparer ToEffectComparer();
    }
}
