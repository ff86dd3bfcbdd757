/*
 * A Unity component naming one card, a count and a craft transaction type; ToQuestEventConfig
 * builds a new CraftSpecificCardQuestEventConfig from them, keeping only the card's CardGuid from
 * CardEntry.
 */
using BravoNor.Core.Data;
using BravoNor.Game;
using UnityEngine;

namespace BravoNor.Quests
{
    [AddComponentMenu("Quest - Crafting :: Craft Specific Cards")]
    public class CraftSpecificCardsQuestEventComponent : QuestEventDataComponent
    {
        public int Count = 1;
        public CardEntry CardEntry;
        public CraftTransactionType TransactionType;

        public override QuestEventConfig ToQuestEventConfig()
        {
            return new CraftSpecificCardQuestEventConfig()
            {
                Count = this.Count,
                CardId = this.CardEntry.CardGuid,
                TransactionType = this.TransactionType,
            };
        }
    }
}
