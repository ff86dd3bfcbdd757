// Stand-in for the rules engine's BravoNor.Engine.Records.LoseRecord: the record that a player has lost the match (a GAME_OVER record).
namespace BravoNor.Engine.Records
{
    public class LoseRecord : DataBagRecord
    {
        public LoseRecord() : base(RecordType.GAME_OVER)
        {
        }

        /// <summary>The player who lost.</summary>
        public int TargetId
        {
            get { return GetEntityId(RecordKey.ENTITY_ID); }
            set { Set(RecordKey.ENTITY_ID, value); }
        }
    }
}
