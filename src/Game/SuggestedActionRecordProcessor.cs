/*
 * When the trigger accepts a record, finds the configured card guid in the local hand and marks
 * that card as a valid target. Config and Trigger are set by
 * SuggestedActionRecordProcessorFactory.
 */
using BravoNor.Core.Data;
using BravoNor.Engine.Records;
using BravoNor.Game.GameGui;

namespace BravoNor.Game
{
    /// <summary>
    /// Marks the card the player should play next in the local hand.
    /// </summary>
    public class SuggestedActionRecordProcessor : DataBagRecordProcessor
    {
        public SuggestedActionConfig Config;
        public GameEventTrigger Trigger;

        [Inject]
        public BoardViewLookup BoardViews { private get; set; }

        public bool ProcessesType(RecordType type)
        {
            return Trigger.IsInterestedInThis(type);
        }

        public void ProcessRecord(DataBagRecord record)
        {
            if (!Trigger.ShouldTrigger(record))
            {
                return;
            }
            CardViewComponent card = BoardViews.GetLocalHandCardView(Config.CardGuid);
            // If the lookup finds no card, nothing is marked and nothing fails.
            if (card != null)
            {
                card.SetTargetState(TargetState.ValidTarget);
            }
        }
    }
}
