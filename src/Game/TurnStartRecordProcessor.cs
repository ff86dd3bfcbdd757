/*
 * Stores each TurnStart record's turn number in the replay model and queues an animation that
 * shows that count.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Counts the turn for the metrics and for the replay model.
    /// </summary>
    public class TurnStartRecordProcessor : AnimatedRecordProcessor
    {
        [Inject]
        public HistoryProcessorModel HistoryModel { private get; set; }

        public override void ProcessRecord(DataBagRecord record)
        {
            int turn = record.GetInt(RecordKey.TurnNumber);
            // This is set at once rather than in the queue, so the model can be ahead of the
            // board's shown count until the animation plays.
            HistoryModel.CurrentTurnInHistory = turn;
            var animation = AnimationFactory.CreateEffectAnimation<UpdateTurnCountEffectAnimation>();
            animation.TurnCount = turn;
            AnimationQueue.AddAnimation(animation);
        }
    }
}
