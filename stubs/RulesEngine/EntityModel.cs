// Stand-in for the rules engine's BravoNor.Engine.EntityModel: every entity of the match in memory, by id.
using System.Collections.Generic;

namespace BravoNor.Engine
{
    public class EntityModel
    {
        private readonly Dictionary<int, Entity> Entities = new Dictionary<int, Entity>();
        private int NextId = 1;

        public Entity CreateEntity()
        {
            var entity = new Entity(NextId++);
            Entities[entity.Id] = entity;
            return entity;
        }

        /// <summary>Null for an id no entity has.</summary>
        public Entity GetEntityById(int id)
        {
            Entity entity;
            return Entities.TryGetValue(id, out entity) ? entity : null;
        }

        public IEnumerable<Entity> GetAllEntities()
        {
            return Entities.Values;
        }
    }
}
