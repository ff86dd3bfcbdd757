namespace BravoNor.Core.Data
{
    /// <summary>
    /// Counts edits of the hero's powers.
    /// </summary>
    public class EditPowersQuestEventConfig : QuestEventConfig
    {
        public int Count;

        public override int GetGoal()
        {
            return Count;
        }
    }
}
