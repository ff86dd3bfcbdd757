namespace BravoNor.Core.Data
{
    /// <summary>
    /// Win the campaign node NodeId Wins times.
    /// </summary>
    public class WinPvENodeQuestEventConfig : QuestEventConfig
    {
        public int Wins;
        public string NodeId;

        public override int GetGoal()
        {
            return Wins;
        }

        public override bool CouldBeCompletedInCombat()
        {
            return true;
        }
    }
}
