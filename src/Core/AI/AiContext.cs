namespace BravoNor.Core.AI
{
    /// <summary>
    /// Shared by the AI's running action and its runner: set when the action should stop
    /// thinking and act on what it has.
    /// </summary>
    public class AiContext
    {
        public volatile bool AbortCurrentAction;
    }
}
