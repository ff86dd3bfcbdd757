/*
 * Lists the kinds of lasting visual a card can show.
 */
namespace BravoNor.Game
{
    public enum CardVisualEffectType
    {
        Slow,
        Shield,
        Glow
    }
}
