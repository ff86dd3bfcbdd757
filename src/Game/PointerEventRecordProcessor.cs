/*
 * Game-event processor for the record types its trigger cares about. When the trigger fires, it
 * marks the configured lane as suggested and starts a dismisser. If the dismisser blocks history,
 * replay is paused until dismissal; on dismissal the lane is unmarked and replay resumes.
 */
using BravoNor.Core.Data;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Points at a lane until dismissed; the replay waits when the dismissal is a tap or a time.
    /// </summary>
    public class PointerEventRecordProcessor : DataBagRecordProcessor
    {
        public PointerEventConfig Config;
        public GameEventTrigger Trigger;

        [Inject]
        public BoardViewLookup BoardViews { private get; set; }

        [Inject]
        public GameEventDismisserFactory DismisserFactory { private get; set; }

        [Inject]
        public HistoryProcessorModel HistoryModel { private get; set; }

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
            LaneViewComponent lane = BoardViews.GetLaneView(Config.LaneIndex);
            // A missing lane still lets the dismisser run; only the highlight is skipped.
            if (lane != null)
            {
                lane.SetSuggested(true);
            }
            GameEventDismisser dismisser = DismisserFactory.CreateDismisser(Config.Dismiss);
            // Read once and captured, so the Resume in the callback pairs with the Pause here.
            bool blocksHistory = dismisser.BlocksHistory();
            if (blocksHistory)
            {
                HistoryModel.Pause();
            }
            dismisser.Start(() =>
            {
                if (lane != null)
                {
                    lane.SetSuggested(false);
                }
                if (blocksHistory)
                {
                    HistoryModel.Resume();
                }
            });
        }
    }
}
