namespace BravoNor.Core.Data
{
    /// <summary>
    /// How a game event's message goes away: a tap, some seconds, the next card played or the
    /// fight button.
    /// </summary>
    public class GameEventDismissConfig
    {
        public GameEventDismissType Type = GameEventDismissType.CLICK;
        public float Seconds = 3f;
    }
}
