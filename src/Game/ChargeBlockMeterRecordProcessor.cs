/*
 * Sets the hero's block meter to the charge named in the record, inside a queued change.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// The hero's block meter fills to Amount.
    /// </summary>
    public class ChargeBlockMeterRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            int charge = record.GetInt(RecordKey.Amount);
            QueueChange(() =>
            {
                // If the player view is not a PlayerViewComponent, the cast yields null and the
                // meter is not set.
                var player = GetPlayerView(record) as PlayerViewComponent;
                if (player != null)
                {
                    player.SetBlockMeter(charge);
                }
            });
        }
    }
}
