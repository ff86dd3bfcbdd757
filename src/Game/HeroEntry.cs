namespace BravoNor.Game
{
    /// <summary>
    /// A hero picked in data by its id.
    /// </summary>
    [System.Serializable]
    public class HeroEntry
    {
        public string HeroId;
    }
}
