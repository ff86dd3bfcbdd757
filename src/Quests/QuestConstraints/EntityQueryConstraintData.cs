/*
 * A named quest constraint that converts itself into an EntityQuery.
 */
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Quests.QuestConstraints
{
    public interface EntityQueryConstraintData : QuestConstraintData
    {
        EntityQuery ToEntityQuery();
    }
}
