namespace BravoNor.Core.Data
{
    /// <summary>
    /// Reached once Count copies of the card CardId are crafted or recycled, as TransactionType
    /// says.
    /// </summary>
    public class CraftSpecificCardQuestEventConfig : QuestEventConfig
    {
        public int Count;
        public int CardId;
        public CraftTransactionType TransactionType;

        public override int GetGoal()
        {
            return Count;
        }
    }
}
