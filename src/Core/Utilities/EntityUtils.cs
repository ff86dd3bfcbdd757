using BravoNor.Engine;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Entity relations: two entities are allies when they are on the same side.
    /// </summary>
    public class EntityUtils
    {
        [Inject]
        public EntityModel EntityModel { private get; set; }

        public bool AreAllies(int firstId, int secondId)
        {
            Entity first = EntityModel.GetEntityById(firstId);
            Entity second = EntityModel.GetEntityById(secondId);
            return first != null && second != null && first.GetFaction() == second.GetFaction();
        }
    }
}
