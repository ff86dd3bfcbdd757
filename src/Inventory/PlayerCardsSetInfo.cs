/*
 * Holds per-set counts that InventoryBasedPlayerCardsInfoProvider.GetInfoForSet fills in; only the
 * name is set here, so every count starts at zero.
 */
namespace BravoNor.Inventory
{
    public class PlayerCardsSetInfo
    {
        public readonly string SetName;
        public int TotalCardsOwnedInSet;
        public int PlayableCardsOwnedInSet;
        public int NumberOfDistinctCardsInSet;
        public int TotalNumberOfCardsInCompleteSet;

        public PlayerCardsSetInfo(string setName)
        {
            SetName = setName;
        }
    }
}
