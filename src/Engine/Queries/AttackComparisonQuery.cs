/*
 * Entity filter that matches only when the entity has an Attack component and the comparison
 * holds.
 */
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Compares a card's attack with AttackValue.
    /// </summary>
    public class AttackComparisonQuery : EntityQuery
    {
        public int AttackValue;
        public StatComparisonOperator ComparisonOperator;

        public bool Matches(Entity entity, object context)
        {
            Attack attack = entity.GetComponent<Attack>();
            // An entity without Attack fails rather than counting as zero attack. The entity's
            // value is passed first and the threshold second.
            return attack != null && ComparisonOperator.Compare(attack.Value, AttackValue);
        }
    }
}
