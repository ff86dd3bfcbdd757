namespace BravoNor.Engine.Data
{
    /// <summary>
    /// One item in a pack: a card id, or a hero id when IsHero is set.
    /// </summary>
    public class BoosterPackContents
    {
        public bool IsHero;
        public string Id;
    }
}
