using BravoNor.Engine;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// The entity the effect comes from.
    /// </summary>
    public class SourceEntityProvider : ContextEntityProvider
    {
        public Entity GetEntity(EntityQueryContext context)
        {
            return context.Source;
        }
    }
}
