/*
 * How a tutorial message is closed: tap, timeout, card, fight.
 */
namespace BravoNor.Core.Data
{
    public enum GameEventDismissType
    {
        CLICK,
        SECONDS,
        PLAY_NEXT_CARD,
        FIGHT_BUTTON
    }
}
