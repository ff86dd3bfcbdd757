/*
 * A Unity component holding a count and a craft transaction type, which ToQuestEventConfig copies
 * unchanged into a new CraftCardsQuestEventConfig on every call.
 */
using BravoNor.Core.Data;
using UnityEngine;

namespace BravoNor.Quests
{
    [AddComponentMenu("Quest - Crafting :: Craft Cards")]
    public class CraftCardsQuestEventComponent : QuestEventDataComponent
    {
        public int Count = 1;
        public CraftTransactionType TransactionType;

        public override QuestEventConfig ToQuestEventConfig()
        {
            return new CraftCardsQuestEventConfig()
            {
                Count = this.Count,
                TransactionType = this.TransactionType
            };
        }
    }
}
