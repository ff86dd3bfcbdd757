namespace BravoNor.Core.Data
{
    /// <summary>
    /// Darkens the board (or lifts the darkening) so a tutorial step stands out.
    /// </summary>
    public class ScrimEventConfig : GameEventConfig
    {
        public bool ShowScrim = true;
    }
}
