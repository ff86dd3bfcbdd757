namespace BravoNor.Core.Data
{
    /// <summary>
    /// Points at a lane until dismissed.
    /// </summary>
    public class PointerEventConfig : GameEventConfig
    {
        public int LaneIndex;
        public GameEventDismissConfig Dismiss = new GameEventDismissConfig();
    }
}
