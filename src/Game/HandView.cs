using System.Collections.Generic;

namespace BravoNor.Game
{
    /// <summary>
    /// The cards a player holds, in order.
    /// </summary>
    public interface HandView
    {
        void AddCard(CardView card);

        void RemoveCard(CardView card);

        List<CardView> GetCards();

        void RepositionCards();
    }
}
