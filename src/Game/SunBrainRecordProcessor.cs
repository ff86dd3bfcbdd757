using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// The player's sun (or brains) counter is set to what the record says.
    /// </summary>
    public class SunBrainRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            int sun = record.GetInt(RecordKey.Amount);
            QueueChange(() =>
            {
                PlayerView player = GetPlayerView(record);
                if (player != null)
                {
                    player.SetSun(sun);
                }
            });
        }
    }
}
