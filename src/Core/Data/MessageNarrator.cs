namespace BravoNor.Core.Data
{
    /// <summary>
    /// Who speaks a tutorial message.
    /// </summary>
    public enum MessageNarrator
    {
        NARRATOR,
        CRAZY_DAVE,
        PENNY,
        ZOMBOSS
    }
}
