using BravoNor.Engine;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// The entity the effect is aimed at.
    /// </summary>
    public class TargetEntityProvider : ContextEntityProvider
    {
        public Entity GetEntity(EntityQueryContext context)
        {
            return context.Target;
        }
    }
}
