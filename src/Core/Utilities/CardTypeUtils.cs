using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Card kinds by entity id: fighters and bursts (one-time effects). An unknown id is neither.
    /// </summary>
    public class CardTypeUtils
    {
        [Inject]
        public EntityModel EntityModel { private get; set; }

        public bool IsFighterCard(int entityId)
        {
            Entity entity = EntityModel.GetEntityById(entityId);
            return entity != null && entity.HasComponent<Fighter>();
        }

        public bool IsBurstCard(int entityId)
        {
            Entity entity = EntityModel.GetEntityById(entityId);
            return entity != null && entity.HasComponent<Burst>();
        }
    }
}
