/*
 * Enters the mulligan on the board: it queues an animation that switches to the mulligan sub-turn,
 * then a change that starts the turn timer with the record's Amount as its duration.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// The mulligan starts, on a timer of Amount milliseconds.
    /// </summary>
    public class MulliganTimerStartRecordProcessor : AnimatedRecordProcessor
    {
        [Inject]
        public TurnTimerModel TurnTimerModel { private get; set; }

        public override void ProcessRecord(DataBagRecord record)
        {
            var subTurn = AnimationFactory.CreateEffectAnimation<StartSubTurnStateAnimation>();
            subTurn.NewTurnState = SubTurn.Mulligan;
            AnimationQueue.AddAnimation(subTurn);
            // Amount is read as an int and widened to long for the timer.
            long duration = record.GetInt(RecordKey.Amount);
            QueueChange(() => TurnTimerModel.Start(duration, true, true));
        }
    }
}
