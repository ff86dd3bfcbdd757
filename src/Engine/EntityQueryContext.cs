namespace BravoNor.Engine
{
    /// <summary>
    /// What an entity query is asked about: the effect and its source and target entities.
    /// </summary>
    public class EntityQueryContext : Poolable
    {
        public Effect Effect;
        public Entity Source;
        public Entity Target;

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            Effect = null;
            Source = null;
            Target = null;
        }
    }
}
