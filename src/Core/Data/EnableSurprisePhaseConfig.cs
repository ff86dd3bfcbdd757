namespace BravoNor.Core.Data
{
    /// <summary>
    /// Turns on the zombie surprise (tricks) phase indicator from this point of the tutorial.
    /// </summary>
    public class EnableSurprisePhaseConfig : GameEventConfig
    {
    }
}
