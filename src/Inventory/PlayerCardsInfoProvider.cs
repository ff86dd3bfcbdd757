/*
 * Gives card info for one set by name, and says whether a given card can be purchased.
 */
using BravoNor.Core.Utilities;

namespace BravoNor.Inventory
{
    public interface PlayerCardsInfoProvider
    {
        PlayerCardsSetInfo GetInfoForSet(string setName);

        bool IsPurchasable(CardData cardData);
    }
}
