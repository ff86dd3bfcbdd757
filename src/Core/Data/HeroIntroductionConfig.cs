namespace BravoNor.Core.Data
{
    /// <summary>
    /// Introduces a hero with a message spoken by them.
    /// </summary>
    public class HeroIntroductionConfig : GameEventConfig
    {
        public string MessageKey;
        public MessageNarrator Narrator = MessageNarrator.NARRATOR;
        public GameEventDismissConfig Dismiss = new GameEventDismissConfig();
    }
}
