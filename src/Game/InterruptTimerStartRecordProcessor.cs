using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// A player answers out of turn (e.g. picks a target) on a timer of Amount milliseconds.
    /// </summary>
    public class InterruptTimerStartRecordProcessor : AnimatedRecordProcessor
    {
        [Inject]
        public TurnTimerModel TurnTimerModel { private get; set; }

        public override void ProcessRecord(DataBagRecord record)
        {
            long duration = record.GetInt(RecordKey.Amount);
            bool isLocal = GameModel.IsLocalPlayer(record.GetEntityId(RecordKey.PlayerID));
            QueueChange(() => TurnTimerModel.Start(duration, isLocal, false));
        }
    }
}
