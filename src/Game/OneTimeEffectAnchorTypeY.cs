/*
 * Vertical anchor choices for a one-time effect, including either side.
 */
namespace BravoNor.Game
{
    public enum OneTimeEffectAnchorTypeY
    {
        None,
        MiddleScreenPosition,
        PlantSide,
        ZombieSide
    }
}
