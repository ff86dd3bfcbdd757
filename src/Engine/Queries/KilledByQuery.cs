namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches when the source of the effect asked about (the killer) matches Query.
    /// </summary>
    public class KilledByQuery : EntityQuery
    {
        public EntityQuery Query;

        public bool Matches(Entity entity, object context)
        {
            EntityQueryContext queryContext = context as EntityQueryContext;
            return queryContext != null && queryContext.Source != null && Query.Matches(queryContext.Source, context);
        }
    }
}
