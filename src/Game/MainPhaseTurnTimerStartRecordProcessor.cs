using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// A player's main phase runs on a timer of Amount milliseconds.
    /// </summary>
    public class MainPhaseTurnTimerStartRecordProcessor : AnimatedRecordProcessor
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
