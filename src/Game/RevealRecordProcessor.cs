/*
 * Turns the record's target card face up inside a queued change, so the flip runs when the queue
 * reaches it and not when the record is read.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// A hidden card is turned face up; the opponent's reveal gets a tooltip.
    /// </summary>
    public class RevealRecordProcessor : AnimatedRecordProcessor
    {
        [Inject]
        public InGameCardTooltipManager TooltipManager { private get; set; }

        public override void ProcessRecord(DataBagRecord record)
        {
            QueueChange(() =>
            {
                CardView card = GetCardView(record, RecordKey.TargetID);
                // A target with no card view ends the change early, and no tooltip is shown.
                if (card == null)
                {
                    return;
                }
                // The back and the frame are each optional; a card missing one still gets the
                // other step and the tooltip call.
                if (card.GetCardBack() != null)
                {
                    card.GetCardBack().FlipOver();
                }
                if (card.GetFrame() != null)
                {
                    card.GetFrame().Reveal();
                }
                TooltipManager.ShowOnRevealTooltip(card);
            });
        }
    }
}
