/*
 * Runs a tutorial step when its trigger fires. It marks the configured lane and the configured
 * card in the local hand as suggested, then shows a text message that is dismissed when the next
 * card is played. When the message completes, both marks are cleared.
 */
using BravoNor.Core.Data;
using BravoNor.Engine.Records;
using BravoNor.Game.GameGui;

namespace BravoNor.Game
{
    /// <summary>
    /// Tells the player to drag a card into a lane and marks that lane, until a card is played.
    /// </summary>
    public class DragCardToLaneTutorialRecordProcessor : DataBagRecordProcessor
    {
        public DragCardToLaneTutorialConfig Config;
        public GameEventTrigger Trigger;

        [Inject]
        public TutorialMessagePresenter Presenter { private get; set; }

        [Inject]
        public BoardViewLookup BoardViews { private get; set; }

        /// <summary>
        /// The trigger alone decides which record types reach this processor.
        /// </summary>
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
            // Either lookup may return null; SetSuggested skips a missing lane or card.
            LaneViewComponent lane = BoardViews.GetLaneView(Config.LaneIndex);
            CardViewComponent card = BoardViews.GetLocalHandCardView(Config.CardGuid);
            SetSuggested(lane, card, true);
            // This dismiss setting is fixed here and does not come from the config.
            var dismiss = new GameEventDismissConfig { Type = GameEventDismissType.PLAY_NEXT_CARD };
            FTUEMessageView view = Presenter.Present(MessageViewType.TEXT_ONLY, Config.MessageKey, MessageNarrator.NARRATOR, dismiss);
            // The marks are cleared once, when the message completes, using the same lane and card
            // found above.
            view.GetCompleteSignal().AddOnce(() => SetSuggested(lane, card, false));
        }

        private static void SetSuggested(LaneViewComponent lane, CardViewComponent card, bool suggested)
        {
            if (lane != null)
            {
                lane.SetSuggested(suggested);
            }
            if (card != null)
            {
                // A suggested card shows as a valid target; clearing sets it back to no target
                // state.
                card.SetTargetState(suggested ? TargetState.ValidTarget : TargetState.None);
            }
        }
    }
}
