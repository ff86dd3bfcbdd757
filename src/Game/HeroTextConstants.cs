namespace BravoNor.Game
{
    /// <summary>
    /// Localisation keys of a hero's texts, named after the hero id (like the hero data's
    /// "{id}_description").
    /// </summary>
    public static class HeroTextConstants
    {
        public static string GetNameLocKey(string heroId)
        {
            return heroId + "_name";
        }
    }
}
