/*
 * Bundles a craft transaction type with a card guid and an amount.
 */
using BravoNor.Core.Data;

namespace BravoNor.Inventory
{
    public struct CraftingData
    {
        public CraftTransactionType TransactionType;
        public int CardGuid;
        public int Amount;
    }
}
