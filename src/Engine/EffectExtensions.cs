namespace BravoNor.Engine
{
    public static class EffectExtensions
    {
        /// <summary>
        /// The effect with its source and target entities, for entity queries; the context comes
        /// from the pool and goes back to it once the query is done.
        /// </summary>
        public static EntityQueryContext ToEntityQueryContext(this Effect effect, InstanceManager instances)
        {
            EntityQueryContext context = instances.Get<EntityQueryContext>();
            context.Effect = effect;
            context.Source = effect.Entities == null ? null : effect.Entities.GetEntityById(effect.SourceId);
            context.Target = effect.Entities == null ? null : effect.Entities.GetEntityById(effect.TargetId);
            return context;
        }
    }
}
