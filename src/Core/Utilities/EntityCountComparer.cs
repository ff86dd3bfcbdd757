/*
 * Matches when the number of entities that satisfy Query compares true against Count; the effect
 * passed in is ignored.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Compares the number of entities the query matches with Count.
    /// </summary>
    public class EntityCountComparer : EffectComparer
    {
        private readonly int Count;
        private readonly StatComparisonOperator ComparisonOperator;
        private readonly EntityQuery Query;
        private readonly EntityFinder EntityFinder;

        public EntityCountComparer(int count, StatComparisonOperator comparisonOperator, EntityQuery query, EntityFinder entityFinder)
        {
            Count = count;
            ComparisonOperator = comparisonOperator;
            Query = query;
            EntityFinder = entityFinder;
        }

        public bool Matches(Effect effect)
        {
            // Counts every entity with a null context on each call, so the result tracks the
            // current board; the count is the left operand, so a greater-than test with 3 matches
            // and Count 2 passes.
            return ComparisonOperator.Compare(EntityFinder.CountMatching(Query), Count);
        }
    }
}
