using BravoNor.Engine;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// The entity that is the source of the effect.
    /// </summary>
    public class EffectEntitySourceProvider : ContextEntityProvider
    {
        public Entity GetEntity(EntityQueryContext context)
        {
            return context.Source;
        }
    }
}
