using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// The fight button is off until the local player is asked again.
    /// </summary>
    public class PlayerPhaseEndRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            QueueChange(() => BoardViews.GameView.SetEndTurnEnabled(false));
            QueueDelay(RecordDelayProcessor.SHORT_DELAY);
        }
    }
}
