using System.Collections.Generic;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Card definitions by card id. The GetAll methods add to the list passed in.
    /// </summary>
    public interface CardDataProvider
    {
        CardData GetCardData(int cardId);

        void GetAllCardIds(List<int> cardIdsOut);

        void GetAllCards(List<CardData> cardsOut);

        void GetAllCardsInSet(List<CardData> cardsOut, string set);
    }
}
