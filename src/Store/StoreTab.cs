/*
 * Store tabs: packs, gems, featured, or the default.
 */
namespace BravoNor.Store
{
    public enum StoreTab
    {
        Packs,
        Gems,
        Featured,
        Default
    }
}
