/*
 * Inverts Query: matches exactly the entities and contexts Query does not.
 */
namespace BravoNor.Engine.Queries
{
    public class NotQuery : EntityQuery
    {
        public EntityQuery Query;

        public bool Matches(Entity entity, object context)
        {
            return !Query.Matches(entity, context);
        }
    }
}
