using System.Collections.Generic;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// The cards a player has had in hand so far, as the history shows them drawn.
    /// </summary>
    public class HistoryCreatedCardFinder
    {
        [Inject]
        public HistoryFilter HistoryFilter { private get; set; }

        public List<int> GetCardsDrawnBy(int playerEntityId)
        {
            var cards = new List<int>();
            foreach (DataBagRecord record in HistoryFilter.GetRecordsOfType(RecordType.DrawCard))
            {
                if (record.GetEntityId(RecordKey.PlayerID) == playerEntityId)
                {
                    cards.Add(record.GetEntityId(RecordKey.TargetID));
                }
            }
            return cards;
        }
    }
}
