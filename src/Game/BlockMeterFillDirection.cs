namespace BravoNor.Game
{
    /// <summary>
    /// Passed to the fill shader as a number: 0 fills bottom-up, 1 top-down.
    /// </summary>
    public enum BlockMeterFillDirection
    {
        Regular = 0,
        Reverse = 1
    }
}
