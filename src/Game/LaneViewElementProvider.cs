/*
 * Supplies the back-spot highlight that hover tracking tests pointer positions against.
 */
namespace BravoNor.Game
{
    public interface LaneViewElementProvider
    {
        LaneHighlight GetBackHighlight();
    }
}
