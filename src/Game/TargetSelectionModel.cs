namespace BravoNor.Game
{
    /// <summary>
    /// The primary target of the effect being aimed; -1 for none.
    /// </summary>
    public class TargetSelectionModel
    {
        public int CardId = -1;
    }
}
