namespace BravoNor.Engine.Dtos
{
    /// <summary>
    /// The selection for a side the AI plays.
    /// </summary>
    public class AiPlayerSelectionData : PlayerSelectionData
    {
    }
}
