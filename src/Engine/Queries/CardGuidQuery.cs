using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches a card entity of the card Guid.
    /// </summary>
    public class CardGuidQuery : EntityQuery
    {
        public int Guid;

        public bool Matches(Entity entity, object context)
        {
            Card card = entity.GetComponent<Card>();
            return card != null && card.Guid == Guid;
        }
    }
}
