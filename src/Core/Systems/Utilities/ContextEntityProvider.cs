using BravoNor.Engine;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Picks the entity of a query context that a query is asked about.
    /// </summary>
    public interface ContextEntityProvider
    {
        Entity GetEntity(EntityQueryContext context);
    }
}
