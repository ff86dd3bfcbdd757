/*
 * Horizontal anchor choices for placing a one-time effect.
 */
namespace BravoNor.Game
{
    public enum OneTimeEffectAnchorTypeX
    {
        None,
        MiddleScreenPosition
    }
}
