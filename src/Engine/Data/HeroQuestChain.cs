namespace BravoNor.Engine.Data
{
    /// <summary>
    /// A hero's quest chain on the server: its status ("Active" or "Completed") and its active quest.
    /// </summary>
    public class HeroQuestChain
    {
        public string Status;
        public IndividualQuest Active;
    }
}
