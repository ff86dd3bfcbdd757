using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Compares the number of cards in a player's hand with NumCards.
    /// </summary>
    public class CardsInHandQuery : EntityQuery
    {
        public int NumCards;
        public StatComparisonOperator ComparisonOperator;

        public bool Matches(Entity entity, object context)
        {
            Player player = entity.GetComponent<Player>();
            return player != null && ComparisonOperator.Compare(player.Hand.Count, NumCards);
        }
    }
}
