namespace BravoNor.Core.Data
{
    /// <summary>
    /// How much stronger the AI plays (as an Elo bonus) from a number of defeats on.
    /// </summary>
    public class DynamicDifficultyConfig
    {
        public int MinimumValue;
        public int AiEloBonus;
    }
}
