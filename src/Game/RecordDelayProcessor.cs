using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Paces the board: after the records that end a step of the turn, it holds the next step
    /// back a moment.
    /// </summary>
    public class RecordDelayProcessor : AnimatedRecordProcessor
    {
        public const float SHORT_DELAY = 0.1f;
        public const float LONG_DELAY = 0.3f;

        public override void ProcessRecord(DataBagRecord record)
        {
            switch (record.RecordType)
            {
                case RecordType.TurnStart:
                case RecordType.GAME_OVER:
                    QueueDelay(LONG_DELAY);
                    break;
                case RecordType.PhaseStart:
                case RecordType.CombatPhaseStart:
                    QueueDelay(SHORT_DELAY);
                    break;
            }
        }
    }
}
