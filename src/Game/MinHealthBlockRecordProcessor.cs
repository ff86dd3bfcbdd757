using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Damage held back at a minimum health: the card shows the health it kept.
    /// </summary>
    public class MinHealthBlockRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            int health = record.GetInt(RecordKey.Health);
            QueueChange(() =>
            {
                CardView card = GetCardView(record, RecordKey.TargetID);
                if (card != null && card.GetFrame() != null)
                {
                    card.GetFrame().SetHealth(health);
                }
            });
        }
    }
}
