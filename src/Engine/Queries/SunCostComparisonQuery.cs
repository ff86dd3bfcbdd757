/*
 * Matches only entities with a SunCost component, comparing its Value with the SunCost field, the
 * stat on the left.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Compares a card's sun cost with SunCost.
    /// </summary>
    public class SunCostComparisonQuery : EntityQuery
    {
        public int SunCost;
        public StatComparisonOperator ComparisonOperator;

        public bool Matches(Entity entity, object context)
        {
            SunCost sunCost = entity.GetComponent<SunCost>();
            // An entity without a SunCost component fails for every operator, NotEqual included.
            return sunCost != null && ComparisonOperator.Compare(sunCost.Value, SunCost);
        }
    }
}
