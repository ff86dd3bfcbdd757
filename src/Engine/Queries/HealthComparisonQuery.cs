/*
 * Matches only entities that have a Health component, comparing their current health with
 * HealthValue using ComparisonOperator, with the stat on the left.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Compares an entity's current health with HealthValue.
    /// </summary>
    public class HealthComparisonQuery : EntityQuery
    {
        public int HealthValue;
        public StatComparisonOperator ComparisonOperator;

        public bool Matches(Entity entity, object context)
        {
            Health health = entity.GetComponent<Health>();
            // Without a Health component the match is false for every operator, NotEqual included.
            return health != null && ComparisonOperator.Compare(health.Current, HealthValue);
        }
    }
}
