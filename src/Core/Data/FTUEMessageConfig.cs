namespace BravoNor.Core.Data
{
    /// <summary>
    /// A tutorial message: its text key, who says it, where it shows and how it goes away.
    /// </summary>
    public class FTUEMessageConfig : GameEventConfig
    {
        public string MessageKey;
        public MessageViewType ViewType = MessageViewType.TEXT_WITH_NARRATOR;
        public MessageNarrator Narrator = MessageNarrator.NARRATOR;
        public GameEventDismissConfig Dismiss = new GameEventDismissConfig();
        public float PositionX;
        public float PositionY;
        public float MinimumShowSeconds;
    }
}
