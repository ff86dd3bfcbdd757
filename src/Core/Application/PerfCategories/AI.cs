namespace BravoNor.Core.Application.PerfCategories
{
    /// <summary>
    /// The category the AI's thinking is timed under.
    /// </summary>
    public class AI
    {
    }
}
