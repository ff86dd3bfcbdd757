namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// One crafting change: what was crafted (Type is the card id), and the card and spark deltas.
    /// </summary>
    public class CraftingEvent
    {
        public CraftingSource Source;
        public string Type;
        public int CardDelta;
        public int SparkDelta;
        public int SparkBalanceAfterEvent;
    }
}
