namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches an entity with the named triggered ability. The stand-in engine's entities carry no
    /// triggered abilities, so no entity has one.
    /// </summary>
    public class HasNamedAbilityQuery : EntityQuery
    {
        public int Ability;

        public bool Matches(Entity entity, object context)
        {
            return false;
        }
    }
}
