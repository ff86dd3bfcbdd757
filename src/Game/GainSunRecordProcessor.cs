using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// The player's sun counter shows the sun they have for the turn.
    /// </summary>
    public class GainSunRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            int sun = record.GetInt(RecordKey.Amount);
            QueueChange(() => GetPlayerView(record).SetSun(sun));
        }
    }
}
