/*
 * Chooses the quest event config for a QuestDefinition. GetConfigAdapter handles BuyCard quests
 * that name a card as a specific-card crafting event and builds the generic adapter for every
 * other case. The generic adapter only reports the definition's GoalAmt as its goal.
 */
using BravoNor.Core.Data;

namespace BravoNor.Quests
{
    public class QuestEventConfigAdapter : QuestEventConfig
    {
        public int Goal;
        
        public override int GetGoal()
        {
            return Goal;
        }
    }

    public class QuestEventConfigAdapterFactory
    {
        public static QuestEventConfig GetConfigAdapter(QuestDefinition questDefinition)
        {
            var triggerType = questDefinition.Trigger;
            switch(triggerType)
            {
                // BuyCard is the only trigger with its own handling; any other trigger falls
                // through to the default adapter.
                case QuestTriggerType.BuyCard:
                    return CreateBuyCardAdapter(questDefinition);
            }

            return CreateDefaultAdapter(questDefinition);
        }

        private static QuestEventConfig CreateBuyCardAdapter(QuestDefinition questDefinition)
        {
            // A definition with no Source constraints at all has no card id constraint.
            var sourceConstraintData = !questDefinition.Constraints.ContainsKey(QuestConstraintType.Source) ? null :
                questDefinition.Constraints[QuestConstraintType.Source].Find(
                    constraint => constraint is QuestConstraints.CardIdConstraintData) as
                    QuestConstraints.CardIdConstraintData;

            // Only the first CardIdConstraintData in the Source list is used; a BuyCard quest
            // without one gets the default adapter.
            if (sourceConstraintData != null)
            {
                var adapter = new CraftSpecificCardQuestEventConfig();
                adapter.QuestId = questDefinition.QuestId;
                // GoalAmt becomes the number of copies of that card the player must buy.
                adapter.Count = questDefinition.GoalAmt;
                adapter.CardId = sourceConstraintData.CardEntry.CardGuid;
                adapter.TransactionType = CraftTransactionType.Buy;
                adapter.EventId = "ConstructSpecificCards";
                return adapter;
            }
            else
            {
                return CreateDefaultAdapter(questDefinition);
            }
        }

        private static QuestEventConfig CreateDefaultAdapter(QuestDefinition questDefinition)
        {
            // The goal is taken straight from GoalAmt, with a fixed event id shared by all default
            // adapters.
            return new QuestEventConfigAdapter
            {
                Goal = questDefinition.GoalAmt,
                QuestId = questDefinition.QuestId,
                EventId = "InGameHeroQuest"
            };
        }
    }
}
