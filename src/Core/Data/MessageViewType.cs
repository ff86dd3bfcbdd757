/*
 * How a tutorial message is drawn: bare text, with narrator, or callout.
 */
namespace BravoNor.Core.Data
{
    public enum MessageViewType
    {
        TEXT_ONLY,
        TEXT_WITH_NARRATOR,
        CALLOUT
    }
}
