namespace BravoNor.Core.Data
{
    /// <summary>
    /// Calls out a card the local player has just drawn.
    /// </summary>
    public class DrawCardCalloutConfig : GameEventConfig
    {
        public string MessageKey;
        public GameEventDismissConfig Dismiss = new GameEventDismissConfig();
    }
}
