/*
 * Queues a stop of the injected turn timer, so it stops when the queued change runs rather than
 * when the record is read.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class TurnTimerEndRecordProcessor : AnimatedRecordProcessor
    {
        [Inject]
        public TurnTimerModel TurnTimerModel { private get; set; }

        public override void ProcessRecord(DataBagRecord record)
        {
            QueueChange(TurnTimerModel.Stop);
        }
    }
}
