/*
 * Targeting states of a card; TargetIconViewComponent shows its icon for every value except None.
 */
namespace BravoNor.Game
{
    public enum TargetState
    {
        None,
        ValidTarget,
        Hovered,
        Selected
    }
}
