namespace BravoNor.CardInspection
{
    /// <summary>
    /// Handed to the tappable description text, which looks up the keyword abilities its links
    /// name for their tooltips.
    /// </summary>
    public class KeywordAbilityInfoProvider
    {
    }
}
