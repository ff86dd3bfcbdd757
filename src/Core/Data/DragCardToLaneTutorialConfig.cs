namespace BravoNor.Core.Data
{
    /// <summary>
    /// Shows the player which card (CardGuid) to drag into which lane, until a card is played.
    /// </summary>
    public class DragCardToLaneTutorialConfig : GameEventConfig
    {
        public string MessageKey;
        public int CardGuid;
        public int LaneIndex;
    }
}
