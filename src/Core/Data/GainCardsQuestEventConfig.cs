namespace BravoNor.Core.Data
{
    /// <summary>
    /// Reached once Count cards are held.
    /// </summary>
    public class GainCardsQuestEventConfig : QuestEventConfig
    {
        public int Count;

        public override int GetGoal()
        {
            return Count;
        }
    }
}
