/*
 * Supplies a corrected language code as a string.
 */
namespace BravoNor.Utilities
{
    public interface ILanguageCodeCorrector
    {
        string GetCorrectedLanguageCode();
    }
}
