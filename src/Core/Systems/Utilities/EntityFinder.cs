using System.Linq;
using BravoNor.Engine;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Looks through every entity of the match.
    /// </summary>
    public class EntityFinder
    {
        [Inject]
        public EntityModel EntityModel { private get; set; }

        public virtual int CountMatching(EntityQuery query)
        {
            return EntityModel.GetAllEntities().Count(entity => query.Matches(entity, null));
        }
    }
}
