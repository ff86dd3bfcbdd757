using System.Collections.Generic;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches an entity every added query matches; with none added, every entity.
    /// </summary>
    public class CompositeAllQuery : EntityQuery
    {
        private readonly List<EntityQuery> Queries = new List<EntityQuery>();

        public void AddQuery(EntityQuery query)
        {
            Queries.Add(query);
        }

        public bool Matches(Entity entity, object context)
        {
            return Queries.TrueForAll(query => query.Matches(entity, context));
        }
    }
}
