using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
    /// <summary>
    /// The card (asset) id of a card entity; -1 for an entity that is no card.
    /// </summary>
    public class CardGuidFinder
    {
        [Inject]
        public EntityModel EntityModel { private get; set; }

        public int GetAssetId(int entityId)
        {
            Entity entity = EntityModel.GetEntityById(entityId);
            Card card = entity == null ? null : entity.GetComponent<Card>();
            return card == null ? -1 : card.Guid;
        }
    }
}
