using System;
using System.Reflection;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches an entity that has a component of the given type.
    /// </summary>
    public class HasComponentQuery : EntityQuery
    {
        private static readonly MethodInfo HasComponent = typeof(Entity).GetMethod("HasComponent");

        private readonly Type ComponentType;

        public HasComponentQuery(Type componentType)
        {
            ComponentType = componentType;
        }

        public bool Matches(Entity entity, object context)
        {
            return (bool)HasComponent.MakeGenericMethod(ComponentType).Invoke(entity, null);
        }
    }
}
