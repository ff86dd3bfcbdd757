using BravoNor.Engine;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// No entity, so no query is asked.
    /// </summary>
    public class NullContextEntityProvider : ContextEntityProvider
    {
        public Entity GetEntity(EntityQueryContext context)
        {
            return null;
        }
    }
}
