/*
 * Answers silver card queries: owned and remaining counts, affordable packs, whether enough is
 * held, how much is still to get, and the set of all ids.
 */
using System.Collections.Generic;

namespace BravoNor.Inventory
{
    public interface SilverCardsInfoProvider
    {
        int GetSilverCardsOwnedCount();

        int GetSilverCardsRemainingCount();

        int GetNumberOfPacksWeCanBuyWithCurrentSilverCurrency();

        bool HasEnoughSilverAlready();

        int GetSilverStillToAcquireAmount();

        HashSet<int> GetAllSilverCardIds();
    }
}
