namespace BravoNor.Utilities
{
    /// <summary>
    /// Holds the languages the game has fonts for, given at start-up from the valid-language list.
    /// </summary>
    public class LocalizedFontProvider
    {
        private string[] ValidLanguages = new string[0];

        public void Init(string[] validLanguages)
        {
            ValidLanguages = validLanguages;
        }
    }
}
