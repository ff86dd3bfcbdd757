namespace BravoNor.Core.Data
{
    /// <summary>
    /// Reached once the screen named ScreenName is opened.
    /// </summary>
    public class NavigateToScreenQuestEventConfig : QuestEventConfig
    {
        public string ScreenName;

        public override int GetGoal()
        {
            return 1;
        }
    }
}
