namespace BravoNor.Game
{
    /// <summary>
    /// Timings of the match presentation, in seconds.
    /// </summary>
    public class GamePaceConfig
    {
        public float RevealTooltipTime = 2f;
    }
}
