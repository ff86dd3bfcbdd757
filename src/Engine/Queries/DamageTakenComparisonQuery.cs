using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Compares the damage an entity has taken (its health below its maximum) with DamageTakenValue.
    /// </summary>
    public class DamageTakenComparisonQuery : EntityQuery
    {
        public int DamageTakenValue;
        public StatComparisonOperator ComparisonOperator;

        public bool Matches(Entity entity, object context)
        {
            Health health = entity.GetComponent<Health>();
            return health != null && ComparisonOperator.Compare(health.Max - health.Current, DamageTakenValue);
        }
    }
}
