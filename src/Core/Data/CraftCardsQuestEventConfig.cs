namespace BravoNor.Core.Data
{
    /// <summary>
    /// Reached once Count cards are crafted or recycled, as TransactionType says.
    /// </summary>
    public class CraftCardsQuestEventConfig : QuestEventConfig
    {
        public int Count;
        public CraftTransactionType TransactionType;

        public override int GetGoal()
        {
            return Count;
        }
    }
}
