/*
 * Lane kinds; Normal is value 0, so an unset LaneType reads as Normal.
 */
namespace BravoNor.Engine.Components
{
    public enum LaneType
    {
        Normal,
        Highground,
        Water
    }
}
