namespace BravoNor.Core.Data
{
    /// <summary>
    /// Marks the card (CardGuid) in the local hand the player should play.
    /// </summary>
    public class SuggestedActionConfig : GameEventConfig
    {
        public int CardGuid;
    }
}
